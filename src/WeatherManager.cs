/*
 * Drives rain and snow once per UpdateWeather call, choosing by season whether to roll for rain,
 * end a leftover spell, or roll for snow. Each change is pushed to the cloud effect, day rotation,
 * snow effect and ambient sound loop, and the rain strength is kept in LocalData. Rain and snow
 * count down the same remainRainPeriod counter, one step per call.
 */
using UnityEngine;

public class WeatherManager : MonoSingleton<WeatherManager> {
	// bool
	public bool isRaining;
	public bool isSwoning;

	/// <summary>
	/// Set only while the forced rainy season runs, letting the summer and winter branches tell
	/// that rain carried over from it must be stopped.
	/// </summary>
	private bool isRainySeason;

	// chance per period
	private readonly int[] rainOrSnowSeasonChanceArr = new int[] { 3, 0, 2, 10 };
	// int, how long during is?
	private readonly int minPeriod = 6;
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so a new spell gets 6 to 24 as its
	/// countdown.
	/// </summary>
	private readonly int maxPeriod = 25;

	// int rainy season time
	private readonly int springRainySeasonTime = 10;
	/// <summary>
	/// Once seasonTime reaches 10 in spring or 34 in fall, DropRain forces strong rain on every
	/// call until the season changes.
	/// </summary>
	private readonly int fallRainySeasonTime = 34;

	/// <summary>
	/// Decremented on each call while raining or snowing; the spell ends when it drops below zero,
	/// so a value of 6 lasts seven more calls.
	/// </summary>
	private int remainRainPeriod;

	// enum rain state, kept in LocalData where UpdateWetCount reads it
	private RAIN_STATE curRainState { get { return LocalData.currentRainForce; } set { LocalData.currentRainForce = value; } }

	public override void Init() {
		base.Init();
	}

	public void Reset() {
		isRaining = false;
		isSwoning = false;
		isRainySeason = false;

		remainRainPeriod = 0;

		curRainState = RAIN_STATE.NONE;
	}

	/// <summary>
	/// 각 계절 별로 현재 시각과 비교하여 비 / 눈을 결정 함
	/// </summary>
	public void UpdateWeather() {
		switch(LocalData.curSeasonData.seasonState) {
		case SEASON_STATE.SPRING:
			if(isSwoning) {
				isSwoning = false;
				MonoSingleton<SnowEffectController>.instance.SetActive(false);
			}

			DropRain(springRainySeasonTime, SEASON_STATE.SPRING);
			break;

		// Summer never rolls for weather; it only ends a rainy season carried over from spring,
		// bringing back day rotation, clearing the clouds and restarting the ambient loop.
		case SEASON_STATE.SUMMER:
			if(isRainySeason) {
				isRainySeason = false;
				isRaining = false;
				MonoSingleton<DayRotate>.instance.SetActive(true);

				curRainState = RAIN_STATE.NONE;
				MonoSingleton<CloudManager>.instance.SetRain(curRainState);

				MonoSingleton<AudioManager>.instance.LoopSoundController(ShareInternalDataManager.instance.mapState
					, LocalData.curSeasonData.dayState
					, LocalData.curSeasonData.seasonState
					, isRaining
				);
			}
			break;

		case SEASON_STATE.FALL:
			DropRain(fallRainySeasonTime, SEASON_STATE.FALL);
			break;

		case SEASON_STATE.WINTER:
			if(isRainySeason) {
				isRainySeason = false;
				isRaining = false;
				MonoSingleton<DayRotate>.instance.SetActive(true);

				curRainState = RAIN_STATE.NONE;
				MonoSingleton<CloudManager>.instance.SetRain(curRainState);

				MonoSingleton<AudioManager>.instance.LoopSoundController(ShareInternalDataManager.instance.mapState
					, LocalData.curSeasonData.dayState
					, LocalData.curSeasonData.seasonState
					, isRaining
				);
			}
			// The rainy-season block above already clears isRaining, so this one runs only for
			// ordinary rain left from fall; snow is rolled after both.
			if(isRaining) {
				isRainySeason = false;
				isRaining = false;
				MonoSingleton<DayRotate>.instance.SetActive(true);

				curRainState = RAIN_STATE.NONE;
				MonoSingleton<CloudManager>.instance.SetRain(curRainState);

				MonoSingleton<AudioManager>.instance.LoopSoundController(ShareInternalDataManager.instance.mapState
					, LocalData.curSeasonData.dayState
					, LocalData.curSeasonData.seasonState
					, isRaining
				);
			}
			DropSnow();
			break;
		}
	}

	// private void
	// int => 장마 시작
	private void DropRain(int rainySeasonTime, SEASON_STATE seasonState) {
		// A roll of 0 to 99 compared against the season's entry in rainOrSnowSeasonChanceArr; an
		// entry of 3 means 3 chances in 100 per call.
		int randomChance = Random.Range(0, 100);

		// rainy season time
		if(LocalData.curSeasonData.seasonTime >= rainySeasonTime) {
			// The rainy season returns early, skipping both the countdown and the random roll.
			curRainState = RAIN_STATE.STRONG;
			MonoSingleton<CloudManager>.instance.SetRain(curRainState);

			isRaining = true;

			MonoSingleton<DayRotate>.instance.SetActive(false);

			isRainySeason = true;
			remainRainPeriod = 0;

			MonoSingleton<AudioManager>.instance.StopOnlyEnviLoop();
			return;
		}

		// 비 오는 주기에 대한 연산
		if(isRaining) {
			// 기간 남은 시간 감소
			remainRainPeriod--;

			if(remainRainPeriod < 0) {
				isRaining = false;

				MonoSingleton<DayRotate>.instance.SetActive(true);

				curRainState = RAIN_STATE.NONE;
				MonoSingleton<CloudManager>.instance.SetRain(curRainState);

				MonoSingleton<AudioManager>.instance.LoopSoundController(ShareInternalDataManager.instance.mapState
					, LocalData.curSeasonData.dayState
					, LocalData.curSeasonData.seasonState
					, isRaining
				);
			}
			// In CAVE and ROLAND the rain intensity is held at LIGHT while the rain lasts.
			else if(ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE || ShareInternalDataManager.instance.mapState == MAP_STATE.ROLAND) {
				curRainState = RAIN_STATE.LIGHT;
				MonoSingleton<CloudManager>.instance.SetRain(curRainState);
			}
		}

		// The roll also happens on the call that just ended a spell, so fresh rain can begin at
		// once.
		if(randomChance < rainOrSnowSeasonChanceArr[(int)seasonState]) {
			if(isRaining) {
				// An ongoing spell flips between LIGHT and MEDIUM on each successful roll; STRONG
				// has no case and stays as it is.
				switch(curRainState) {
				case RAIN_STATE.LIGHT:
					curRainState = RAIN_STATE.MEDIUM;
					MonoSingleton<CloudManager>.instance.SetRain(curRainState);
					break;
				case RAIN_STATE.MEDIUM:
					curRainState = RAIN_STATE.LIGHT;
					MonoSingleton<CloudManager>.instance.SetRain(curRainState);
					break;
				}
				if(ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE || ShareInternalDataManager.instance.mapState == MAP_STATE.ROLAND) {
					curRainState = RAIN_STATE.LIGHT;
					MonoSingleton<CloudManager>.instance.SetRain(curRainState);
				}
			}
			else {
				isRaining = true;
				MonoSingleton<DayRotate>.instance.SetActive(false);

				remainRainPeriod = Random.Range(minPeriod, maxPeriod);

				curRainState = RAIN_STATE.LIGHT;
				MonoSingleton<CloudManager>.instance.SetRain(curRainState);

				// Starting rain stops the ambient loop everywhere except CAVE and ROLAND.
				if(ShareInternalDataManager.instance.mapState == MAP_STATE.CAVE || ShareInternalDataManager.instance.mapState == MAP_STATE.ROLAND) {
				}
				else {
					MonoSingleton<AudioManager>.instance.StopOnlyEnviLoop();
				}
			}
		}
	}

	// void
	// swow tools
	private void DropSnow() {
		// Snow rolls against the winter entry of the chance array and reuses remainRainPeriod as
		// its countdown.
		int randomChance = Random.Range(0, 100);

		if(isSwoning) {
			// 기간 남은 시간 감소
			remainRainPeriod--;

			if(remainRainPeriod < 0) {
				isSwoning = false;
				MonoSingleton<SnowEffectController>.instance.SetActive(false);
			}
		}
		if(randomChance < rainOrSnowSeasonChanceArr[(int)SEASON_STATE.WINTER]) {
			if(isSwoning) {
				
			}
			else {
				isSwoning = true;
				remainRainPeriod = Random.Range(minPeriod, maxPeriod);
				MonoSingleton<SnowEffectController>.instance.SetActive(true);
			}
		}
	}
}
