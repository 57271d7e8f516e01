using UnityEngine;

/// <summary>
/// The character model shown in the main menu. Its root holds one model per hero, named after
/// MyCharacterData.name ("alice", "daisy", "jack"); only the selected one is shown. Panels that
/// cover the menu hide the whole root.
/// </summary>
public class ItemDummyCharacter : MonoBehaviour
{
    public static ItemDummyCharacter instance;

    public GameObject objCharacterRoot;

    void Awake()
    {
        instance = this;
    }

    public void SetCharacterRoot(bool value)
    {
        objCharacterRoot.SetActive(value);
    }

    /// <summary>
    /// Shows the model whose name matches (case-insensitive) and hides the others. An unknown
    /// name leaves every model hidden.
    /// </summary>
    public void ActiveCharacter(string name)
    {
        Transform root = objCharacterRoot.transform;

        for (int i = 0; i < root.childCount; i++)
        {
            GameObject obj = root.GetChild(i).gameObject;
            obj.SetActive(obj.name.ToLower().Equals(name.ToLower()));
        }
    }
}
