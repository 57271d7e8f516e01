/*
 * Draws a tutorial spotlight: a rectangular hole at a given position, with everything around it
 * covered by eight tinted sprites. Set places the pivot, sizes the guide sprite to the hole, and
 * lays out four edge strips and four corner squares around it. It also sets up two bobbing arrows
 * above and below the hole. SetArrows and SetArrowDirection choose which of those arrows show, and
 * Out stops their tweens and hides them.
 */
using UnityEngine;

public class SelectionGuidePanalManager : DefaultPanal
{
    public static SelectionGuidePanalManager instance;
    public Transform tfPivot;
    public GameObject guide;
    public GameObject left, right, top, bottom;
    public GameObject topL, topR, bottomL, bottomR;
    public GameObject[] arrows;
    /// <summary>
    /// Side length of the cover sprites. Each is centred 1500 (half of this) beyond the hole's
    /// edge, so its inner edge lands on the hole.
    /// </summary>
    const int defaultValue = 3000;
    [HideInInspector]
    public Vector2 rect = new Vector2(300, 300);
    [HideInInspector]
    Color color;

    private void Awake()
    {
        instance = this;
        color = guide.GetComponent<UISprite>().color;
    }

    public void SetArrows(bool value)
    {
        arrows[0].SetActive(value);
        arrows[1].SetActive(value);
    }

    /// <summary>
    /// When reverse is true, only the arrow above the hole (arrows[0]) shows. Otherwise only the
    /// one below (arrows[1]) shows.
    /// </summary>
    public void SetArrowDirection(bool reverse = false)
    {
        if (reverse)
        {
            arrows[0].SetActive(true);
            arrows[1].SetActive(false);
        }
        else
        {
            arrows[0].SetActive(false);
            arrows[1].SetActive(true);
        }

    }

    public void Set(Vector2 posXY, Vector3 newRect, bool isLock)
    {
        // newRect is a Vector3 stored into a Vector2, so its z is dropped.
        rect = newRect;
        tfPivot.localPosition = new Vector3(posXY.x, posXY.y, 0f);
        UISprite sprite = guide.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = (int)rect.x;
        sprite.height = (int)rect.y;
        // The guide's BoxCollider is enabled only when isLock is true.
        sprite.GetComponent<BoxCollider>().enabled = isLock;

        TweenPosition tweenPosition = arrows[0].GetComponent<TweenPosition>();
        // The upper arrow bobs between 100 and 200 units above the hole's top edge. For a 300-high
        // hole that is y 250 to 350. The lower arrow mirrors this below.
        tweenPosition.from = new Vector3(0, rect.y / 2f + 100, 0);
        tweenPosition.to = new Vector3(0, rect.y / 2f + 200, 0);
        tweenPosition.enabled = true;

        tweenPosition = arrows[1].GetComponent<TweenPosition>();
        tweenPosition.from = new Vector3(0, -(rect.y / 2f + 100), 0);
        tweenPosition.to = new Vector3(0, -(rect.y / 2f + 200), 0);
        tweenPosition.enabled = true;

        sprite = left.GetComponent<UISprite>();
        sprite.color = color;
        // Each side strip is centred at ±(1500 + w/2) and is 3002 wide, so it overlaps the hole by
        // 1 unit. With w = 300, the left strip spans x -3151 to -149 against a hole edge at -150.
        // Its height of rect.y + 2 adds 1 unit above and below.
        sprite.width = defaultValue + 2;
        sprite.height = (int)rect.y + 2;
        left.transform.localPosition = new Vector3(-(1500 + (rect.x / 2f)), 0, 0);

        sprite = right.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = defaultValue + 2;
        sprite.height = (int)rect.y + 2;
        right.transform.localPosition = new Vector3(1500 + (rect.x / 2f), 0, 0);

        sprite = top.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = (int)rect.x + 2;
        sprite.height = defaultValue + 2;
        top.transform.localPosition = new Vector3(0, 1500 + (rect.y / 2f), 0);

        sprite = bottom.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = (int)rect.x + 2;
        sprite.height = defaultValue + 2;
        bottom.transform.localPosition = new Vector3(0, -(1500 + (rect.y / 2f)), 0);

        // Each corner square is pulled 0.35 units inward on both axes so it overlaps the adjoining
        // strips.
        float delta = 0.35f;

        sprite = topL.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = defaultValue;
        sprite.height = defaultValue;
        topL.transform.localPosition = new Vector3(-(1500 + (rect.x / 2f)) + delta, 1500 + (rect.y / 2f) - delta, 0);

        sprite = topR.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = defaultValue;
        sprite.height = defaultValue;
        topR.transform.localPosition = new Vector3(1500 + (rect.x / 2f) - delta, 1500 + (rect.y / 2f) - delta, 0);

        sprite = bottomL.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = defaultValue;
        sprite.height = defaultValue;
        bottomL.transform.localPosition = new Vector3(-(1500 + (rect.x / 2f)) + delta, -(1500 + (rect.y / 2f)) + delta, 0);

        sprite = bottomR.GetComponent<UISprite>();
        sprite.color = color;
        sprite.width = defaultValue;
        sprite.height = defaultValue;
        bottomR.transform.localPosition = new Vector3(1500 + (rect.x / 2f) - delta, -(1500 + (rect.y / 2f)) + delta, 0);
    }

    public override void Out()
    {
        base.Out();
        // The arrow tweens are switched off here because Set re-enables them on every call.
        arrows[0].GetComponent<TweenPosition>().enabled = false;
        arrows[1].GetComponent<TweenPosition>().enabled = false;
        SetArrows(false);
    }
}
