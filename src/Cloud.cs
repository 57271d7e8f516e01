/*
 * Moves a cloud 16 units left of its start position in an endless loop, with a new random size and
 * depth on each pass. OnEnable starts the first pass after a random delay of up to 20 seconds.
 * Each finished tween calls MoveComplete. If isAble is still true, it starts another pass through
 * Move; otherwise it stops and returns the cloud to its start. isMove keeps Restart from starting
 * a second loop while one is running.
 */
using UnityEngine;
using Holoville.HOTween;

public class Cloud : MonoBehaviour
{
    private Vector3 pos = Vector3.zero;
    private Vector3 initPos = Vector3.zero;

    private int rand = 0;
    private bool isMove = false;

    private float speed = -0.1f;

    public bool isAble = true;

    void Awake()
    {
        initPos = transform.localPosition;
    }
    
    void OnEnable()
    {    
        if(!isAble)
        {
            Reset();
            return;
        }

        isMove = true;

        rand = Init();

        pos = initPos;
        pos.x -= 16f;
        pos.z = transform.localPosition.z;

        // Bigger clouds move faster: rand 1 gives a 32 second pass, and rand 3 gives a 16 second
        // pass.
        HOTween.To(transform, 40 - (rand * 8), new TweenParms().Prop("localPosition", pos).
                                                                Ease(EaseType.Linear).
                                                                Delay(Random.Range(0f, 20f)).
                                                                OnStepComplete(MoveComplete).
                                                                Id(name));
    }

    public void Restart()
    {
        if (isMove)
        {
            return;
        }

        OnEnable();
    }

    private void MoveComplete()
    {
        if(!isAble)
        {
            isMove = false;
            Reset();
            return;
        }

        Move();
    }

    private int Init() {
        int rand = Random.Range(1, 4);

        // Scale and depth use the same factor, so a size-3 cloud sits near z -3 and a size-1 cloud
        // near z -1.
        transform.localScale = new Vector3(rand, rand, 0f);

        pos = transform.localPosition;
        pos.z = -rand * Random.Range(0.95f, 1.05f);
        transform.localPosition = pos;

        return rand;
    }

    private void Reset()
    {
        transform.localPosition = initPos;
    }

    private void Move()
    {
        isMove = true;

        // The cloud snaps back before Init runs, so Init reads x and y from the start position
        // rather than from where the last pass ended.
        transform.localPosition = initPos;
        int scale = Init();

        pos = initPos;
        pos.x -= 16f;
        pos.z = transform.localPosition.z;

        HOTween.To(transform, 40 - (scale * 8), new TweenParms().Prop("localPosition", pos).
                                                                Ease(EaseType.Linear).
                                                                OnStepComplete(MoveComplete).
                                                                Id(name));
    }
}
