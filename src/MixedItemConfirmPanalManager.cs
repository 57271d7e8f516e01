using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Make box under a blueprint (workbench or cooking pot). Make hands the item to
/// GameManager.MakeItemByBlueprint, which checks level, resources and bag space, shows the
/// matching message and closes this box on success.
/// </summary>
public class MixedItemConfirmPanalManager : DefaultPanal
{
    public static MixedItemConfirmPanalManager instance;

    [HideInInspector]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public Item item;

    public UILabel lbCancel;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    public void SetText(string cancel)
    {
        lbCancel.text = cancel;
    }

    /// <summary>
    /// Clamps world x to ±0.30555558, then drops the box 200 local units below the button.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        pos.x = Mathf.Clamp(pos.x, -0.30555558f, 0.30555558f);

        Transform tf = objTargetPanal != null ? objTargetPanal.transform : transform;
        tf.position = pos;

        pos = tf.localPosition;
        pos.y -= 200f;
        tf.localPosition = pos;
    }

    /// <summary>
    /// The tutorial waits on onFinished, which runs once after the first successful make.
    /// </summary>
    public void Make()
    {
        if (item == null)
            return;

        if (!GameManager.instance.MakeItemByBlueprint(item))
            return;

        if (onFinished.Count > 0)
        {
            EventDelegate.Execute(onFinished);
            onFinished.Clear();
        }
    }

    public void Cancel()
    {
        Out();

        ItemPanalManager.instance.OutCurrentCombinedItem();
        ItemPanalManager.instance.ResetBluePrintItem();
        ItemPanalManager.instance.InfoReset();
    }
}
