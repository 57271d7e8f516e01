/*
 * Spawns particle prefabs around the player character and keeps two repeating debuff effects
 * running. Active maps a PARTICLE effect to one or two prefab parts and anchor points, and Make
 * instantiates each part under the chosen anchor transform. Bleeding and poisoning repeat through
 * coroutines that CheckLoopParticle starts from the current buff list and that the stop methods
 * end. Reset also stops them and destroys everything spawned under the five anchors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleManager : MonoSingleton<ParticleManager> 
{
    /// <summary>
    /// Prefabs indexed by the integer value of PARTICLE_PART, so the array order must follow that
    /// enum.
    /// </summary>
    public GameObject[] pfParticleArr;

    /// <summary>
    /// Anchors that spawned particles are parented to; Reset treats every child of these as a
    /// spawned particle and destroys it.
    /// </summary>
    [Header("Particle Position")]
    public Transform tfCharacterGround = null;
    public Transform tfCharacterGroundFront = null;
    public Transform tfCharacterPoison = null;
    public Transform tfCharacterMiddle = null;
    public Transform tfCharacterHead = null;

    /// <summary>
    /// Handles of the running loops; null means that loop is not running, which is what keeps
    /// CheckLoopParticle from starting a second copy.
    /// </summary>
    private Coroutine corBleeding = null;
    private Coroutine corPoisoning = null;

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Stops both loops, then destroys every object beneath each anchor while keeping the anchors
    /// themselves.
    /// </summary>
    public void Reset()
    {
        StopLoopParticle();

        Transform[] arrTf = null;
        arrTf = tfCharacterGround.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren puts the anchor's own Transform at index 0, so starting at 1
        // spares the anchor and destroys only what lies beneath it.
        for (int idx = 1; idx < arrTf.Length; ++idx) { Destroy(arrTf[idx].gameObject); }

        arrTf = tfCharacterGroundFront.GetComponentsInChildren<Transform>();
        for (int idx = 1; idx < arrTf.Length; ++idx) { Destroy(arrTf[idx].gameObject); }

        arrTf = tfCharacterPoison.GetComponentsInChildren<Transform>();
        for (int idx = 1; idx < arrTf.Length; ++idx) { Destroy(arrTf[idx].gameObject); }

        arrTf = tfCharacterMiddle.GetComponentsInChildren<Transform>();
        for (int idx = 1; idx < arrTf.Length; ++idx) { Destroy(arrTf[idx].gameObject); }

        arrTf = tfCharacterHead.GetComponentsInChildren<Transform>();
        for (int idx = 1; idx < arrTf.Length; ++idx) { Destroy(arrTf[idx].gameObject); }
    }
    
    /// <summary>
    /// Starts a loop for each bleeding or poisoning entry in LocalData.curBuffList that is not
    /// running yet, so duplicate entries start nothing more. It never stops a loop, so a debuff
    /// that has ended has to be stopped through ImmediatelyStopLoopParticle or StopLoopParticle.
    /// </summary>
    public void CheckLoopParticle()
    {
        foreach (BuffInfo b in LocalData.curBuffList)
        {
            switch (b.kind)
            {
                case BUFF_KIND.BUFF_HP_DOWN_BLEEDING:
                    if (corBleeding == null) { corBleeding = StartCoroutine(CorBleeding()); }
                    break;
                case BUFF_KIND.BUFF_HP_DOWN_POISONING:
                    if (corPoisoning == null) { corPoisoning = StartCoroutine(CorPoisoning()); }
                    break;
            }
        }
    }

    /// <summary>
    /// Stops the loop for one debuff kind; the handle is cleared even if it was already null, so a
    /// later CheckLoopParticle can start it again.
    /// </summary>
    public void ImmediatelyStopLoopParticle(BUFF_KIND buff)
    {
        switch (buff)
        {
            case BUFF_KIND.BUFF_HP_DOWN_BLEEDING:
                if (corBleeding != null) { StopCoroutine(corBleeding); }
                corBleeding = null;
                break;
            case BUFF_KIND.BUFF_HP_DOWN_POISONING:
                if (corPoisoning != null) { StopCoroutine(corPoisoning); }
                corPoisoning = null;
                break;
        }
    }

    public void StopLoopParticle()
    {
        if (corBleeding != null) { StopCoroutine(corBleeding); }
        if (corPoisoning != null) { StopCoroutine(corPoisoning); }
        corBleeding = null;
        corPoisoning = null;
    }

    void TestLoopDeBuff()
    {
        corBleeding = StartCoroutine(CorBleeding());
        corPoisoning = StartCoroutine(CorPoisoning());
    }

    /// <summary>
    /// The first burst comes after the 3 second wait, not at start, and the loop repeats until
    /// stopped; poisoning works the same way with 2.5 seconds.
    /// </summary>
    IEnumerator CorBleeding()
    {
        while (true)
        {
            yield return new WaitForSeconds(3.0f);
            Active(PARTICLE.DEBUFF_BLEEDING);
        }
    }

    IEnumerator CorPoisoning()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.5f);
            Active(PARTICLE.DEBUFF_POISONING);
        }
    }

    /// <summary>
    /// Values without a case spawn nothing, and MENTAL_UP is the one effect that also plays a
    /// sound.
    /// </summary>
    public void Active(PARTICLE particle)
    {
        switch (particle)
        {
            case PARTICLE.HP_UP:
                Make(PARTICLE_PART.AURA, PARTICLE_POS.GROUND);
                Make(PARTICLE_PART.HEART, PARTICLE_POS.TOP_FRONT);
                break;

            case PARTICLE.MENTAL_UP:
                Make(PARTICLE_PART.AURA, PARTICLE_POS.GROUND);
                Make(PARTICLE_PART.BRAIN, PARTICLE_POS.TOP_FRONT);
                AudioManager.instance.OneShot(SOUND_ONESHOT.HEAL_BY_MENTAL);
                break;

            case PARTICLE.ATTACK:
                Make(PARTICLE_PART.SLASH, PARTICLE_POS.MIDDLE_FRONT);
                break;

            case PARTICLE.DEBUFF_BLEEDING:
                Make(PARTICLE_PART.BLOOD_PUDDLE, PARTICLE_POS.GROUND);
                Make(PARTICLE_PART.BLOOD_POP, PARTICLE_POS.TOP_FRONT_ROTATE);
                break;

            case PARTICLE.DEBUFF_POISONING:
                Make(PARTICLE_PART.POISON, PARTICLE_POS.POISON);
                break;

            case PARTICLE.DEBUFF_DMG_DOWN:
                Make(PARTICLE_PART.BROKEN_SWORD, PARTICLE_POS.MIDDLE_FRONT);
                break;

            case PARTICLE.DEBUFF_DF_DOWN:
                Make(PARTICLE_PART.BROKEN_SHIELD, PARTICLE_POS.MIDDLE_FRONT);
                break;

            case PARTICLE.DEBUFF_LUCK_DOWN:
                Make(PARTICLE_PART.BROKEN_LUCK, PARTICLE_POS.MIDDLE_FRONT);
                break;

            case PARTICLE.DEBUFF_CRIT_DOWN:
                Make(PARTICLE_PART.CRIT_DOWN, PARTICLE_POS.TOP_FRONT);
                break;

            case PARTICLE.DEBUFF_BLEEDING_ONCE:
                Make(PARTICLE_PART.BLEEDING, PARTICLE_POS.TOP_FRONT);
                break;

            case PARTICLE.DEBUFF_POISONING_ONCE:
                Make(PARTICLE_PART.POISONING, PARTICLE_POS.TOP_FRONT);
                break;

            case PARTICLE.DEBUFF_ACC_DOWN:
                Make(PARTICLE_PART.CARTOON_FIGHT, PARTICLE_POS.TOP_FRONT);
                Make(PARTICLE_PART.BRAIN, PARTICLE_POS.TOP_FRONT);
                break;
        }
    }

    /// <summary>
    /// Instantiates with no parent, then attaches the object to the anchor and moves it to the
    /// anchor's world position; assigning parent keeps the existing world position, so the explicit
    /// position set is what puts the effect on the anchor.
    /// </summary>
    private void Make(PARTICLE_PART part, PARTICLE_POS pos)
    {
        GameObject particleObj = Instantiate(pfParticleArr[(int)part]);
        switch (pos)
        {
            case PARTICLE_POS.GROUND:
                particleObj.transform.parent = tfCharacterGround;
                particleObj.transform.position = tfCharacterGround.position;
                break;
            case PARTICLE_POS.GROUND_FRONT:
                particleObj.transform.parent = tfCharacterGroundFront;
                particleObj.transform.position = tfCharacterGroundFront.position;
                break;
            case PARTICLE_POS.POISON:
                particleObj.transform.parent = tfCharacterPoison;
                particleObj.transform.position = tfCharacterPoison.position;
                break;
            case PARTICLE_POS.MIDDLE_FRONT:
                particleObj.transform.parent = tfCharacterMiddle;
                particleObj.transform.position = tfCharacterMiddle.position;
                break;
            case PARTICLE_POS.TOP_FRONT:
                particleObj.transform.parent = tfCharacterHead;
                particleObj.transform.position = tfCharacterHead.position;
                break;
            case PARTICLE_POS.TOP_FRONT_ROTATE:
                particleObj.transform.parent = tfCharacterHead;
                particleObj.transform.position = tfCharacterHead.position;
                particleObj.transform.rotation = Quaternion.Euler(new Vector3(-45.0f, Random.Range(0, 360), 0f));
                // The rotation left on the object is random on all three axes, in whole degrees
                // from 0 to 359.
                particleObj.transform.rotation = Quaternion.Euler(new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
                break;
        }
        // Activation comes last, after parenting and placement, so the effect starts at the anchor
        // even if the prefab was saved inactive.
        particleObj.SetActive(true);
    }

    /// <summary>
    /// Sends the buffs to BattleEffectUI one per frame, waiting for the end of a frame before each,
    /// then calls PlayAction once; an empty list reaches PlayAction without waiting.
    /// </summary>
    IEnumerator CorShowBuffUI(List<BuffInfo> buffList)
    {
        int cnt = buffList.Count;
        int index = 0;
        while (cnt > 0)
        {
            yield return new WaitForEndOfFrame();
            BattleEffectUI.instance.Action(buffList[index]);
            cnt--;
            index++;
        }
        BattleEffectUI.instance.PlayAction();
    }
}
