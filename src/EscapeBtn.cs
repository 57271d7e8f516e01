/*
 * Escape button in the fight panel. A click plays a sound, stops the caution arrow and checks the
 * gem balance against the escape cost. If the player has too few gems, a red message is shown.
 * Otherwise it records a map exploration, closes the fight panel, clears battleStop and sets
 * BattleManager's escape flag. The chosen damage is a random value in the first damage row's
 * range, and the chosen accuracy is the first accuracy.
 */
using Holoville.HOTween.Core;
using UnityEngine;

//다음 스테이지 버튼
public class EscapeBtn : DefaultBtn
{
	public UILabel lbCost;
	public UILabel lbTextName;

	void Start()
	{
		lbTextName.text = LocalData.languagePack.commonDic["move"];
	}

	void Awake()
	{
		// Runs before Start, so ShareInternalDataManager.instance must already exist when this
		// object wakes.
		lbCost.text = ShareInternalDataManager.instance.escapeToTheNextGemCost.ToString();
	}

	public void OnClick()
	{
		float[,] curDamages = FightPanalManager.instance.dmgsArr;
		int[] curAccuracies = FightPanalManager.instance.accArr;

		//클릭 사운드
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);

		CautionArrowManager.instance.ImmediatelyArrowStop();

		if (MonoSingleton<GemManager>.instance.GetGem() < ShareInternalDataManager.instance.escapeToTheNextGemCost)
		{
			MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_gem, 1, 0.2f, Color.red);
		}
		else
		{
			LocalData.instance.UpdateMapExploreCount(ShareInternalDataManager.instance.mapState);

			//패널 아웃 시켜
			FightPanalManager.instance.Out();

			ShareInternalDataManager.instance.battleStop = false;

			BattleManager.ableEscapeToNext = true;

			// Unity's float Random.Range includes both ends, so a row of 10 and 20 gives any value
			// from 10 to 20.
			BattleManager.selectedDmg = Random.Range(curDamages[0, 0], curDamages[0, 1]);

			BattleManager.selectedAcc = curAccuracies[0];
		}
	}
}
