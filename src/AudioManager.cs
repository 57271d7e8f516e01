/*
 * Plays the game's sound effects and ambience through AudioSources that Init adds to its own
 * GameObject: a pool of eight for one-shots, a pool of four for loops, and one each for fire,
 * heart and mental loops. Clips are chosen by casting SOUND_ONESHOT or SOUND_LOOP values to
 * indexes into oneShotClipArr and loopClipArr, so those arrays must be ordered like the enums.
 * LoopSoundController drives ambience: it stops the loop pool and starts a background loop plus,
 * depending on map, time, season and rain, one extra layer.
 */
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
    
    /// <summary>
    /// Must run before any other method, since every source used below is created here; the field
    /// initializers only size the arrays.
    /// </summary>
    public override void Init()
    {
        base.Init();

        for(int i = 0; i < audioOneShotSourceArr.Length; i++)
        {
            // Each AddComponent gives a separate AudioSource on this GameObject, so pooled sources
            // can play in parallel.
            audioOneShotSourceArr[i] = gameObject.AddComponent<AudioSource>();
        }
        for(int i = 0; i < audioLoopSourceArr.Length; i++)
        {
            audioLoopSourceArr[i] = gameObject.AddComponent<AudioSource>();
        }
        audioFire = gameObject.AddComponent<AudioSource>();
        audioHeart = gameObject.AddComponent<AudioSource>();
        audioMental = gameObject.AddComponent<AudioSource>();
    }


    public AudioClip[] oneShotClipArr;
    public AudioClip[] loopClipArr;
    public DigitalRuby.RainMaker.RainScript rainScript;

    /// <summary>
    /// Pool sizes bound concurrency: at most eight one-shots and four pooled loops at once, plus
    /// the three dedicated sources.
    /// </summary>
    AudioSource[] audioOneShotSourceArr = new AudioSource[8];
    AudioSource[] audioLoopSourceArr = new AudioSource[4];

    /// <summary>
    /// Init overwrites these three with added components.
    /// </summary>
    AudioSource audioFire = new AudioSource();
    AudioSource audioHeart = new AudioSource();
    AudioSource audioMental = new AudioSource();


    /// <summary>
    /// Stops the loop pool and the three dedicated loops, then starts the menu loop at the default
    /// 0.2 volume; one-shots already playing are left to finish.
    /// </summary>
    public void Reset()
    {
        StopLoop();
        audioFire.Stop();
        audioHeart.Stop();
        audioMental.Stop();
        Loop(SOUND_LOOP.MENU);
    }
    
    /// <summary>
    /// Sets mute on every pooled and dedicated source and on each AudioSource on the rain effect's
    /// GameObject and its children, so rainScript must be assigned.
    /// </summary>
    public void Mute(bool isMute)
    {
        for (int i = 0; i < audioOneShotSourceArr.Length; i++)
        {
            audioOneShotSourceArr[i].mute = isMute;
        }

        for (int i = 0; i < audioLoopSourceArr.Length; i++)
        {
            audioLoopSourceArr[i].mute = isMute;
        }
        audioFire.mute = isMute;

        audioHeart.mute = isMute;
        audioMental.mute = isMute;

        AudioSource[] audioSourceList = rainScript.gameObject.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < audioSourceList.Length; i++)
        {
            audioSourceList[i].mute = isMute;
        }
    }

    /// <summary>
    /// Uses the first idle pooled source at full volume; when all eight are busy, the pass reaches
    /// the last slot and slot 0 is restarted with the new clip, cutting off what it was playing.
    /// </summary>
    public void OneShot(SOUND_ONESHOT index)
    {
        bool isNoFreeOne = false;
        for (int i = 0; i < audioOneShotSourceArr.Length; i++)
        {
            if (!audioOneShotSourceArr[i].isPlaying)
            {
                // The enum value is cast straight to an array index, so a value past the end of
                // oneShotClipArr throws.
                audioOneShotSourceArr[i].clip = oneShotClipArr[(int)index];
                audioOneShotSourceArr[i].volume = 1;
                audioOneShotSourceArr[i].Play();
                break;
            }
            else
            {
                if (audioOneShotSourceArr.Length - 1 == i)
                {
                    if (!isNoFreeOne)
                    {
                        audioOneShotSourceArr[0].clip = oneShotClipArr[(int)index];
                        audioOneShotSourceArr[0].volume = 1;
                        audioOneShotSourceArr[0].Play();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same slot choice as the one-argument OneShot, with the caller's volume instead of 1.
    /// </summary>
    public void OneShot(SOUND_ONESHOT index, float volume)
    {
        bool isNoFreeOne = false;
        for (int i = 0; i < audioOneShotSourceArr.Length; i++)
        {
            if (!audioOneShotSourceArr[i].isPlaying)
            {
                audioOneShotSourceArr[i].clip = oneShotClipArr[(int)index];
                audioOneShotSourceArr[i].volume = volume;
                audioOneShotSourceArr[i].Play();
                
                break;
            }
            else
            {
                if (audioOneShotSourceArr.Length - 1 == i)
                {
                    if (!isNoFreeOne)
                    {
                        audioOneShotSourceArr[0].clip = oneShotClipArr[(int)index];
                        audioOneShotSourceArr[0].volume = volume;
                        audioOneShotSourceArr[0].Play();
                      
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the clip looping on the first idle source at volume 0.2; when all four are busy the
    /// request is dropped without any sound.
    /// </summary>
    public void Loop(SOUND_LOOP index)
    {
        for (int i = 0; i < audioLoopSourceArr.Length; i++)
        {
            if (!audioLoopSourceArr[i].isPlaying)
            {
                audioLoopSourceArr[i].clip = loopClipArr[(int)index];
                audioLoopSourceArr[i].volume = 0.2f;
                audioLoopSourceArr[i].loop = true;
                audioLoopSourceArr[i].Play();
                break;
            }
        }
    }
    /// <summary>
    /// Same as Loop(index) with the caller's volume; LoopSoundController uses it for backgrounds at
    /// 0.5.
    /// </summary>
    public void Loop(SOUND_LOOP index, float volume)
    {
        for (int i = 0; i < audioLoopSourceArr.Length; i++)
        {
            if (!audioLoopSourceArr[i].isPlaying)
            {
                audioLoopSourceArr[i].clip = loopClipArr[(int)index];
                audioLoopSourceArr[i].volume = volume;
                audioLoopSourceArr[i].loop = true;
                audioLoopSourceArr[i].Play();
                break;
            }
        }
    }

    /// <summary>
    /// Enabling while already playing returns early, so the fire loop is not restarted from the
    /// beginning; disabling stops it only if it is playing. Heart and Mental follow the same
    /// pattern.
    /// </summary>
    public void Fire(bool isAble)
    {
        if ((audioFire.isPlaying) && (isAble))
        {
            return;
        }
        if (isAble)
        {
            audioFire.clip = loopClipArr[(int)SOUND_LOOP.FIRE];
            audioFire.loop = true;
            // Fire is the only dedicated loop given a volume here; Heart and Mental play at
            // whatever volume their source already has.
            audioFire.volume = 0.5f;
            audioFire.Play();
        }
        else
        {
            if (audioFire.isPlaying)
            {
                audioFire.Stop();
            }
        }
    }
    public void Heart(bool isAble)
    {
        if ((audioHeart.isPlaying) && (isAble))
        {
            return;
        }
        if (isAble)
        {
            audioHeart.clip = loopClipArr[(int)SOUND_LOOP.HEART];
            audioHeart.loop = true;
            audioHeart.Play();
        }
        else
        {
            if (audioHeart.isPlaying)
            {
                audioHeart.Stop();
            }
        }
    }
    public void Mental(bool isAble)
    {
        if ((audioMental.isPlaying) && (isAble))
        {
            return;
        }
        if (isAble)
        {
            audioMental.clip = loopClipArr[(int)SOUND_LOOP.MENTAL];
            audioMental.loop = true;
            audioMental.Play();
        }
        else
        {
            if (audioMental.isPlaying)
            {
                audioMental.Stop();
            }
        }
    }

    /// <summary>
    /// Stops every pooled one-shot source at once.
    /// </summary>
    public void StopOnShot()
    {
        for (int i = 0; i < audioOneShotSourceArr.Length; i++)
        {
            audioOneShotSourceArr[i].Stop();
        }
    }

    /// <summary>
    /// Stops all four pooled loop sources; the dedicated fire, heart and mental sources are not
    /// touched.
    /// </summary>
    public void StopLoop()
    {
        for (int i = 0; i < audioLoopSourceArr.Length; i++)
        {
            audioLoopSourceArr[i].Stop();
        }
    }

    /// <summary>
    /// Stops only loop sources whose clip name equals a clip in loopClipArr from ROBBY_DAY through
    /// CAVE_RAIN, which relies on those enum values forming a contiguous range; sources never given
    /// a clip are skipped.
    /// </summary>
    public void StopOnlyEnviLoop()
    {
        for (int i = 0; i < audioLoopSourceArr.Length; i++)
        {
            if (audioLoopSourceArr[i].clip != null)
            {
                // Compares by clip name, not by reference, so any clip with a matching name
                // counts.
                for (int z = (int)SOUND_LOOP.ROBBY_DAY; z <= (int)SOUND_LOOP.CAVE_RAIN; ++z)
                {
                    if (audioLoopSourceArr[i].clip.name.Equals(loopClipArr[z].name))
                    {
                        audioLoopSourceArr[i].Stop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Always stops the loop pool first, so afterwards at most two pooled loops play: one
    /// background and one layer. Example: FOREST, night, summer, no rain plays FOREST_BG at 0.5 and
    /// FOREST_NIGHT at 0.2.
    /// </summary>
    public void LoopSoundController(MAP_STATE mapState, DAY_STATE dayState, SEASON_STATE seasonState, bool isRain)
    {
        StopLoop();

        switch (mapState)
        {
            case MAP_STATE.ROBBY:
                // The background starts before the rain check, so it plays in every weather.
                Loop(SOUND_LOOP.ROBBY_BG,0.5f);
                
                // Rain keeps only the background loop; the day and season layer is skipped.
                if (isRain)
                {
                  
                    break;
                }
                switch (dayState)
                {
                    // Daytime picks a season layer: summer has its own clip, spring and fall share
                    // ROBBY_DAY, and winter uses the shared winter day clip at 0.5.
                    case DAY_STATE.DAY_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.ROBBY_DAY);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.ROBBY_DAY_SUMMER);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.ROBBY_DAY);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_DAY_WINTER,0.5f);
                                break;
                        }
                        break;
                    // At night every season except winter shares ROBBY_NIGHT.
                    case DAY_STATE.NIGHT_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.ROBBY_NIGHT);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.ROBBY_NIGHT);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.ROBBY_NIGHT);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_NIGHT_WINTER, 0.5f);
                                break;
                        }
                        break;

                }
                break;
            case MAP_STATE.FOREST:
                // The forest, wasteland and swamp cases follow the ROBBY layout: background at
                // 0.5, nothing more in rain, and winter falls back to the shared DEFAULT winter
                // clips at 0.5.
                Loop(SOUND_LOOP.FOREST_BG,0.5f);

                if (isRain)
                {
                    break;
                }
                switch (dayState)
                {
                    case DAY_STATE.DAY_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.FOREST_DAY);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.FOREST_DAY);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.FOREST_DAY);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_DAY_WINTER, 0.5f);
                                break;
                        }
                        break;
                    case DAY_STATE.NIGHT_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.FOREST_NIGHT);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.FOREST_NIGHT);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.FOREST_NIGHT);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_NIGHT_WINTER, 0.5f);
                                break;
                        }
                        break;

                }
                break;
            case MAP_STATE.WASTE_LAND:
                Loop(SOUND_LOOP.WASTELAND_BG,0.5f);

                if (isRain)
                {
                    break;
                }
                switch (dayState)
                {
                    case DAY_STATE.DAY_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                // Unlike other maps, the wasteland's non-winter day layer plays at
                                // 0.5 instead of the default 0.2.
                                Loop(SOUND_LOOP.WASTELAND_DAY,0.5f);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.WASTELAND_DAY, 0.5f);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.WASTELAND_DAY, 0.5f);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_DAY_WINTER, 0.5f);
                                break;
                        }
                        break;
                    case DAY_STATE.NIGHT_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.WASTELAND_NIGHT);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.WASTELAND_NIGHT);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.WASTELAND_NIGHT);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_NIGHT_WINTER, 0.5f);
                                break;
                        }
                        break;

                }
                break;
            case MAP_STATE.SWAMP:

                // Swamp uses SWAMP_DAY and SWAMP_NIGHT for every season except winter.
                Loop(SOUND_LOOP.SWAMP_BG,0.5f);

                if (isRain)
                {
                    break;
                }
                switch (dayState)
                {
                    case DAY_STATE.DAY_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.SWAMP_DAY);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.SWAMP_DAY);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.SWAMP_DAY);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_DAY_WINTER, 0.5f);
                                break;
                        }
                        break;
                    case DAY_STATE.NIGHT_TIME:
                        switch (seasonState)
                        {
                            case SEASON_STATE.SPRING:
                                Loop(SOUND_LOOP.SWAMP_NIGHT);
                                break;
                            case SEASON_STATE.SUMMER:
                                Loop(SOUND_LOOP.SWAMP_NIGHT);
                                break;
                            case SEASON_STATE.FALL:
                                Loop(SOUND_LOOP.SWAMP_NIGHT);
                                break;
                            case SEASON_STATE.WINTER:
                                Loop(SOUND_LOOP.DEFAULT_NIGHT_WINTER, 0.5f);
                                break;
                        }
                        break;

                }
                break;
            case MAP_STATE.CAVE:
                Loop(SOUND_LOOP.CAVE_BG,0.5f);
                // The cave never checks day or season; rain only swaps CAVE for CAVE_RAIN, both at
                // 0.5.
                if (isRain)
                {
                    Loop(SOUND_LOOP.CAVE_RAIN,0.5f);
                    break;
                }
                else
                {
                    Loop(SOUND_LOOP.CAVE,0.5f);
                    break;
                }
            // Ruins and ROLAND ignore day, season and rain, pairing their background with the
            // wasteland day or night clip; ruins plays both at 0.5, ROLAND's second at 0.2.
            case MAP_STATE.RUINS:
                Loop(SOUND_LOOP.RUINS_BG,0.5f);
                Loop(SOUND_LOOP.WASTELAND_DAY,0.5f);
                break;
            case MAP_STATE.ROLAND:
                Loop(SOUND_LOOP.ROLAND_BG,0.5f);
                Loop(SOUND_LOOP.WASTELAND_NIGHT);
                break;
            // The farm plays only its background; a map state with no case here stays silent after
            // StopLoop.
            case MAP_STATE.FARM:
                Loop(SOUND_LOOP.FARM_BG, 0.5f);
                break;
        }
    }
}
