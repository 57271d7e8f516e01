using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A camp object with one model per upgrade tier (cook pot, workbench). Only the model of the
/// current tier is shown, and every model takes the winter look in winter (RobbyObject.Change:
/// 0 normal, 1 winter).
/// </summary>
public class RobbyObjectController : MonoBehaviour
{
    /// <summary>
    /// Tier models in tier order. When left empty it is filled from the children that carry a
    /// RobbyObject.
    /// </summary>
    public List<RobbyObject> robbyObjectList = new List<RobbyObject>();

    /// <summary>
    /// Back to the tier-0 model after a game over, in the season LocalData was reset to.
    /// </summary>
    public void Init()
    {
        UpdateTier(0);
        SeasonsChange(LocalData.curSeasonData.seasonState);
    }

    /// <summary>
    /// A tier past the last model shows the last one.
    /// </summary>
    public virtual void UpdateTier(int tier)
    {
        Reset();

        if (robbyObjectList.Count == 0)
        {
            return;
        }

        int index = System.Math.Max(0, System.Math.Min(tier, robbyObjectList.Count - 1));
        robbyObjectList[index].gameObject.SetActive(true);
    }

    public void SeasonsChange(SEASON_STATE seasonState)
    {
        FillList();

        int look = seasonState == SEASON_STATE.WINTER ? 1 : 0;
        robbyObjectList.ForEach(value => value.Change(look));
    }

    /// <summary>
    /// Hides every tier model.
    /// </summary>
    public void Reset()
    {
        FillList();

        robbyObjectList.ForEach(value => value.gameObject.SetActive(false));
    }

    private void FillList()
    {
        if (robbyObjectList.Count > 0)
        {
            return;
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            RobbyObject robbyObject = transform.GetChild(i).GetComponent<RobbyObject>();
            if (robbyObject != null)
            {
                robbyObjectList.Add(robbyObject);
            }
        }
    }
}
