using System.Collections;
using UnityEngine;

/// <summary>
/// One flying pickup icon of TakeItemManager's pool. Active shows the item's sprite where it was
/// found; TakeItemManager then flies it to the backpack, and it hides when the flight is over.
/// </summary>
public class TakeItem : MonoBehaviour
{
    public UISprite spImg;

    /// <summary>
    /// TakeItemManager waits 0.5 s and then flies for 1.1 s.
    /// </summary>
    public float lifeTime = 1.6f;

    private IEnumerator corHide = null;
    private bool isUsed = false;

    /// <summary>
    /// Hidden until first used. Awake also runs on that first use, when it must not hide it.
    /// </summary>
    void Awake()
    {
        if (!isUsed)
        {
            gameObject.SetActive(false);
        }
    }

    public void Active(Vector3 pos, ITEM_INDEX itemIndex)
    {
        string itemName = itemIndex.ToString().ToLower();

        UIAtlas atlas = AtlasManager.instance.GetAtlas(itemName);
        if (atlas != null)
        {
            spImg.atlas = atlas;
        }
        spImg.spriteName = itemName;

        transform.position = pos;
        isUsed = true;
        gameObject.SetActive(true);

        if (corHide != null)
        {
            StopCoroutine(corHide);
        }
        corHide = CorHide();
        StartCoroutine(corHide);
    }

    IEnumerator CorHide()
    {
        yield return new WaitForSeconds(lifeTime);
        corHide = null;
        gameObject.SetActive(false);
    }
}
