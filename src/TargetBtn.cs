using UnityEngine;

//공격 선택 버튼
/// <summary>
/// One of the three attacks of FightPanalManager (0.7x, 1x, 1.5x damage). Its place in
/// targetBtnArr picks the damage range and hit chance the panel computed.
/// </summary>
public class TargetBtn : DefaultBtn
{
	void OnPress(bool isPress)
	{
		base.OnPress(isPress);
	}

	void OnClick()
	{
		Click();
	}

	/// <summary>
	/// Hands the roll to BattleManager, then releases the waiting battle loop. Ignored while the
	/// battle is not waiting for the player.
	/// </summary>
	public void Click()
	{
		if (!ShareInternalDataManager.instance.battleStop)
		{
			return;
		}

		int index = System.Array.IndexOf(FightPanalManager.instance.targetBtnArr, this);
		if (index < 0)
		{
			return;
		}

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);

		FightPanalManager.instance.Out();

		// Written before battleStop goes false, as BattleManager reads them right after.
		BattleManager.selectedDmg = Random.Range(FightPanalManager.instance.dmgsArr[index, 0], FightPanalManager.instance.dmgsArr[index, 1]);
		BattleManager.selectedAcc = FightPanalManager.instance.accArr[index];

		ShareInternalDataManager.instance.battleStop = false;
	}
}
