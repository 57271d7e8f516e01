/*
 * Finds which of five assigned NGUI atlases holds a sprite with a given name, and exposes the
 * component through a static instance set in Awake.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class AtlasManager : MonoBehaviour
{
    #region ### Member
    #region ### Property

    #endregion ### Property

    #region ### Field
    /// <summary>
    /// Assigned in Awake; with more than one AtlasManager, the last to wake is kept.
    /// </summary>
    public static AtlasManager instance;

    public UIAtlas defaultAtlas;
    public UIAtlas defaultAtlas01;
    public UIAtlas UI_Atlas00;
    public UIAtlas foodAndequipmentAtlas;
    public UIAtlas foodAndequipmentAtlas01;
    #endregion ### Field

    #region ### Method

    #region ### Special
    void Awake()
    {
        instance = this;
    }

    #endregion ### Special

    #region ### Public

    #region ### Get:

    /// <summary>
    /// Checks the atlases in a fixed order: defaultAtlas, defaultAtlas01, UI_Atlas00, then the two
    /// food-and-equipment atlases. Returns the first whose sprite list contains the exact name, so
    /// a name present in two atlases resolves to the earlier one; returns null when none match.
    /// </summary>
    public UIAtlas GetAtlas(string name)
    {
        string spriteName = name;
        BetterList<string> list;
        list = defaultAtlas.GetListOfSprites();
        if (list.Contains(spriteName))
        {
            return defaultAtlas;
        }

        list = defaultAtlas01.GetListOfSprites();
        if (list.Contains(spriteName))
        {
            return defaultAtlas01;
        }

        list = UI_Atlas00.GetListOfSprites();
        if (list.Contains(spriteName))
        {
            return UI_Atlas00;
        }

        list = foodAndequipmentAtlas.GetListOfSprites();
        if (list.Contains(spriteName))
        {
            return foodAndequipmentAtlas;
        }

        list = foodAndequipmentAtlas01.GetListOfSprites();
        if (list.Contains(spriteName))
        {
            return foodAndequipmentAtlas01;
        }

        return null;
    }
    #endregion ### Get:


    #region ### Set:

    #endregion ### Set:

    #region ### Check:

    #endregion ### Check:

    #region ### Cal:

    #endregion ### Cal:
    #endregion ### Public

    #region ### Protected

    #endregion ### Protected

    #region ### Private

    #endregion ### Private

    #endregion ### Method
    #endregion ### Member
}
