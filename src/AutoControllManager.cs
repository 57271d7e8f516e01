/*
 * Runs an automatic play loop by polling the shared auto-explore game state and pressing buttons
 * in code. StartAutoControll picks one of three coroutines from the current state. Each coroutine
 * polls at a fixed interval. When the state reaches made-chests or an opened battle panel, it
 * starts the matching coroutine in its place. corAutoControll holds the coroutine last started, so
 * the next switch, or StopAutoControll, can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoControllManager : MonoSingleton<AutoControllManager>
{
  [HideInInspector] public bool isAuto;

  /// <summary>
  /// StopCurrentCoroutine relies on this field, so every start must replace it first.
  /// </summary>
  private IEnumerator corAutoControll;

  public override void Init()
  {
    base.Init();
  }

  public void Reset()
  {
    isAuto = false;
  }

  public void StartAutoControll()
  {
    isAuto = true;
    
    // Stopping before the field is overwritten keeps the previous loop from running on with no
    // reference left to stop it.
    StopCurrentCoroutine();
    switch (ShareInternalDataManager.instance.gameStateByAutoExplore)
    {
      // Making-chests goes to the same loop as made-chests because that loop first waits for
      // made-chests.
      case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MAKING_CHESTS: 
      {
        corAutoControll = CorAutoControllToNoBattle();
        break;
      }
      case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MADE_CHESTS:
      {
        corAutoControll = CorAutoControllToNoBattle();
        break;
      }
      case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_BATTLING:
      {
        corAutoControll = CorAutoControllToBattle();
        break;
      }
      case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_OPENED_BATTLE_PANAL:
      {
        corAutoControll = CorAutoControllToBattle();
        break;
      }
      case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_RAID_END:
      {
        corAutoControll = CorAutoControllToRaidEnd();
        break;
      }
    }
    
    StartCoroutine(corAutoControll);
  }

  private IEnumerator CorAutoControllToRaidEnd()
  {
    // Presses Next once, then checks every 0.2 s until the state becomes made-chests or an opened
    // battle panel.
    NextBtn.instance.Click();
    while (true)
    {
      yield return new WaitForSeconds(0.2f);

      switch (ShareInternalDataManager.instance.gameStateByAutoExplore)
      {
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MADE_CHESTS:
        {
          StopCurrentCoroutine();
          corAutoControll = CorAutoControllToNoBattle();
          StartCoroutine(corAutoControll);
          yield break;
        }
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_OPENED_BATTLE_PANAL:
        {
          StopCurrentCoroutine();
          corAutoControll = CorAutoControllToBattle();
          StartCoroutine(corAutoControll);
          yield break;
        }
      }
    }
  }

  private IEnumerator CorAutoControllToNoBattle()
  {
    while (ShareInternalDataManager.instance.gameStateByAutoExplore !=
           GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MADE_CHESTS)
    {
      yield return new WaitForSeconds(0.2f);
    }

    // Presses each item button 0.2 s apart, so three buttons take 0.6 s. The list is then cleared
    // so a later pass does not press them again.
    for (int i = 0; i < ItemBtnManager.instance.inGameItemBtnList.Count; i++)
    {
      yield return new WaitForSeconds(0.2f);
      ItemBtnManager.instance.inGameItemBtnList[i].OnPress();
    }
    ItemBtnManager.instance.inGameItemBtnList.Clear();

    yield return new WaitForSeconds(0.2f);

    NextBtn.instance.Click();
    
    // If the state is still made-chests 0.2 s after Next, the loop restarts itself. With the list
    // empty it waits 0.2 s and presses Next again, so Next repeats about every 0.4 s.
    while (true)
    {
      yield return new WaitForSeconds(0.2f);

      switch (ShareInternalDataManager.instance.gameStateByAutoExplore)
      {
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MADE_CHESTS:
        {
          StopCurrentCoroutine();
          corAutoControll = CorAutoControllToNoBattle();
          StartCoroutine(corAutoControll);
          yield break;
        }
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_OPENED_BATTLE_PANAL:
        {
          StopCurrentCoroutine();
          corAutoControll = CorAutoControllToBattle();
          StartCoroutine(corAutoControll);
          yield break;
        }
      }
    }
  }

  private IEnumerator CorAutoControllToBattle()
  {
    while (true)
    {
      // While the battle panel is open, each 0.4 s pass clicks the first target. In the battling
      // and making-chests states an extra 0.4 s wait makes it 0.8 s between checks.
      yield return new WaitForSeconds(0.4f);

      switch (ShareInternalDataManager.instance.gameStateByAutoExplore)
      {
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_OPENED_BATTLE_PANAL:
        {
          FightPanalManager.instance.targetBtnArr[0].Click();
          break;
        }
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MADE_CHESTS:
        {
          StopCurrentCoroutine();
          corAutoControll = CorAutoControllToNoBattle();
          StartCoroutine(corAutoControll);
          yield break;
        }
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_BATTLING:
        {
          yield return new WaitForSeconds(0.4f);
          break;
        }
        case GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MAKING_CHESTS:
        {
          yield return new WaitForSeconds(0.4f);
          break;
        }
      }
    }
  }

  public void StopAutoControll()
  {
    isAuto = false;
    StopCurrentCoroutine();
  }
  
  /// <summary>
  /// The null check covers stopping before any coroutine was started.
  /// </summary>
  private void StopCurrentCoroutine()
  {
    if (corAutoControll != null)
      StopCoroutine(corAutoControll);
  }
  
  
}
