using UnityEngine;

//도구 메뉴 슬롯
/// <summary>
/// A planting slot of the tool popup: the planted item's image and its growth fill. While the
/// remove mark is shown, a tap asks to clear the slot (ToolMenuPopPanalManager.RemoveCallBySlot).
/// </summary>
public class ToolMenuSlot : MonoBehaviour
{
	public UISprite spImg;
	public UISprite spFill;
	public UILabel lbTurn;
	public GameObject objRemove;

	/// <summary>
	/// The tool's entry this slot shows; Reset clears the display only, not this entry.
	/// </summary>
	[HideInInspector]
	public PlantedData PlantedData;

	public void Reset()
	{
		spImg.spriteName = string.Empty;
		spImg.enabled = false;
		spFill.fillAmount = 0f;
		lbTurn.text = string.Empty;
		objRemove.SetActive(false);
	}

	public void SetImg(string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName))
		{
			spImg.enabled = false;
			return;
		}

		UIAtlas atlas = AtlasManager.instance.GetAtlas(spriteName);
		if (atlas != null)
		{
			spImg.atlas = atlas;
		}
		spImg.spriteName = spriteName;
		spImg.enabled = true;
	}

	/// <summary>
	/// remain above 0 fills by the turns grown so far, 0 is full (ready) and -1 is empty.
	/// </summary>
	public void SetFill(int maxTurn, int remainTurn)
	{
		if (remainTurn < 0 || maxTurn <= 0)
		{
			spFill.fillAmount = 0f;
			lbTurn.text = string.Empty;
		}
		else if (remainTurn == 0)
		{
			spFill.fillAmount = 1f;
			lbTurn.text = string.Empty;
		}
		else
		{
			spFill.fillAmount = (float)(maxTurn - remainTurn) / maxTurn;
			lbTurn.text = remainTurn.ToString();
		}
	}

	public void SetActiveByRemove(bool value)
	{
		objRemove.SetActive(value);
	}

	void OnClick()
	{
		if (!objRemove.activeSelf)
			return;

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		ToolMenuPopPanalManager.instance.RemoveCallBySlot();
	}
}
