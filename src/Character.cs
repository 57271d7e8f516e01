using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The heroine on the advance screen. Each equipment root's children are collected in Awake, and
/// the index constants below address them by child order.
/// </summary>
public class Character : MonoBehaviour
{
    #region 인스턴스
    /// <summary>
    /// Set in Awake, so it refers to the last Character to wake.
    /// </summary>
    public static Character instance = null;

    /// <summary>
    /// 캐릭터의 초기 위치를 가지고 있기 위한 변수
    /// </summary>
    private Vector3 initPos = Vector3.zero;

    /// <summary>
    /// 히로인이 윗쪽을 볼 때의 위치를 가지고 있기 위한 변수
    /// </summary>
    private Vector3 endPos = Vector3.zero;

    /// <summary>
    /// 히로인이 오브젝트를 바라보기 위한 코루틴 인스턴스
    /// </summary>
    private IEnumerator corLookAt = null;
    
    /// <summary>
    /// 히로인이 현재 보고 있는 오브젝트를 가지고 있기 위한 변수
    /// </summary>
    public Transform tfCurObject = null;
    
    /// <summary>
    /// 히로인이 보는 정면의 방향을 가지고 있기 위한 변수
    /// </summary>
    public Transform tfInitLook = null;
    
    /// <summary>
    /// 히로인이 가지고 있는 장비 Part의 GameObject들을 위한 변수
    /// </summary>
    public GameObject objHeadRoot = null;
    public GameObject objBodyRoot = null;
    public GameObject objHandRoot = null;
    public GameObject objClothRoot = null;
    
    /// <summary>
    /// 히로인의 Animator 컴포넌트를 가지고 있기 위한 변수
    /// </summary>
    public Animator anim = null;

    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  0 Tier
    /// </summary>
    private readonly int DEFAULT_HAIR = 0;

    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  0 Tier
    /// </summary>
    private readonly int TIER0_ARMOR = 0;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  0 Tier
    /// </summary>
    private readonly int TIER0_SWORD = 0;
    #endregion

    #region 머리장식 데이터 인덱스
    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier
    /// </summary>
    private readonly int TIER0_HELMET = 1;

    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  2 Tier
    /// </summary>
    private readonly int TIER1_HELMET = 2;

    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  3 Tier
    /// </summary>
    private readonly int TIER2_HELMET = 3;

    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  4 Tier
    /// </summary>
    private readonly int TIER3_HELMET = 4;

	/// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  5 Tier
    /// </summary>
    private readonly int TIER4_HELMET = 5;

    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  6 BearHat
    /// </summary>
    private readonly int BEAR_HAT = 6;

    /// <summary>
    /// 머리장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  7 Tier
    /// </summary>
    private readonly int TIER5_HELMET = 7;
    #endregion

    #region 몸장식 데이터 인덱스
    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier
    /// </summary>
    private readonly int TIER1_ARMOR = 1;

    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  2 Tier
    /// </summary>
    private readonly int TIER2_ARMOR = 2;

    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  3 Tier
    /// </summary>
    private readonly int TIER3_ARMOR = 3;

    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  4 Tier
    /// </summary>
    private readonly int TIER4_ARMOR = 4;

    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  5 Golem
    /// </summary>
    private readonly int GOLEM_ARMOR = 5;

    /// <summary>
    /// 몸장식 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  6 Tier
    /// </summary>
    private readonly int TIER5_ARMOR = 6;
    #endregion

    #region 무기 데이터 인덱스
    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier
    /// </summary>
    private readonly int TIER1_SWORD = 1;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  2 Tier
    /// </summary>
    private readonly int TIER2_SWORD = 2;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  3 Tier
    /// </summary>
    private readonly int TIER3_SWORD = 3;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  4 Tier
    /// </summary>
    private readonly int TIER4_SWORD = 4;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier Spear
    /// </summary>
    private readonly int TIER0_SPEAR = 5;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier Spear
    /// </summary>
    private readonly int TIER1_SPEAR = 6;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  2 Tier Spear
    /// </summary>
    private readonly int TIER2_SPEAR = 7;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  3 Tier Spear
    /// </summary>
    private readonly int TIER3_SPEAR = 8;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  4 Tier Spear
    /// </summary>
    private readonly int TIER4_SPEAR = 9;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier Axe
    /// </summary>
    private readonly int TIER0_AXE = 10;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  1 Tier Axe
    /// </summary>
    private readonly int TIER1_AXE = 11;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  2 Tier Axe
    /// </summary>
    private readonly int TIER2_AXE = 12;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  3 Tier Axe
    /// </summary>
    private readonly int TIER3_AXE = 13;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  4 Tier Axe
    /// </summary>
    private readonly int TIER4_AXE = 14;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  GAUNTLET BEHEMOTH
    /// </summary>
    private readonly int BEHEMOTH_GAUNTLET = 15;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  Scythe Hydra
    /// </summary>
    private readonly int HYDRA_SCYTHE = 16;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  5 Tier
    /// </summary>
    private readonly int TIER5_SWORD = 17;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  5 Tier Spear
    /// </summary>
    private readonly int TIER5_SPEAR = 18;

    /// <summary>
    /// 무기 데이터 배열의 인덱스를 가지고 있기 위한 변수 :
    ///  5 Tier Axe
    /// </summary>
    private readonly int TIER5_AXE = 19;
    #endregion

    #region 변수
    /// <summary>
    /// 머리장식 Model들을 가지고 있기 위한 리스트 변수
    /// </summary>
    private List<GameObject> objHeadList = new List<GameObject>();

    /// <summary>
    /// 몸장식 Model들을 가지고 있기 위한 리스트 변수
    /// </summary>
    private List<GameObject> objBodyList = new List<GameObject>();

    /// <summary>
    /// 무기 Model들을 가지고 있기 위한 리스트 변수
    /// </summary>
    private List<GameObject> objHandList = new List<GameObject>();

    /// <summary>
    /// 코스튬 Model들을 가지고 있기 위한 리스트 변수
    /// </summary>
    private List<GameObject> objClothList = new List<GameObject>();

    /// <summary>
    /// 주기적으로 히로인의 위치를 조정하기 위한 EventDeleagte 리스트 변수
    /// </summary>
    [HideInInspector] public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>
    /// 어택 코루틴 시작 시 몬스터에게 입힐 데미지를 잠시 보관하는 변수
    /// </summary>
    private float dmg = 0f;

    /// <summary>
    /// 어택 코루틴 시작 시 몬스터가 죽을 수 있는지 없는지 보관하는 변수
    /// </summary>
    private bool monsterDead = false;

    /// <summary>
    /// 어택 코로틴 시작 시 현재 배틀 상태를 보과아기 변수
    /// </summary>
    private BATTLE_CATEGORY battleCategory = BATTLE_CATEGORY.DEFAULT_BATTLE;

    /// <summary>
    /// 어택 코루틴 시작 시 미스인지 확인하기 위한 변수
    /// </summary> 
    private bool bMiss = false;

    /// <summary>
    /// 어택 코루틴 시작 시 크리티컬 데미지인지 확인하기 위한 변수
    /// </summary>
    private bool bCrit = false;
    #endregion

    void Awake()
    {
        instance = this;
        
        initPos = transform.localPosition;
        endPos = initPos;
        // The bob peak sits 0.7 of the land distance above the start, e.g. a landDistance of 2
        // raises it by 1.4. LandController.instance must already be set when this Awake runs.
        endPos.y += LandController.instance.landDistance * 0.7f;

        corLookAt = CorLookAt(null);

        // Child order under each root must match the index constants, e.g. head child 6 is
        // BEAR_HAT and child 7 is TIER5_HELMET.
        for(int i = 0; i < objHeadRoot.transform.childCount; i++)
        {
            objHeadList.Add(objHeadRoot.transform.GetChild(i).gameObject);
        }

        for(int i = 0; i < objBodyRoot.transform.childCount; i++)
        {
            objBodyList.Add(objBodyRoot.transform.GetChild(i).gameObject);
        }

        for(int i = 0; i < objHandRoot.transform.childCount; i++)
        {
            objHandList.Add(objHandRoot.transform.GetChild(i).gameObject);
        }
        
        for(int i = 0; i < objClothRoot.transform.childCount; i++)
        {
            objClothList.Add(objClothRoot.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 진격 중 점프 시 호출되는 Method
    /// </summary>
    public void Jump()
    {
        // Layer -1 with normalized time 0 restarts the jump clip from its first frame even if it
        // is already playing.
        anim.Play("Jump", -1, 0f);
    }

    /// <summary>
    /// 아침화면에서 히로인이 누워있을때 호출 되는 Method
    /// </summary>
    public void Lie()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
    }

    /// <summary>
    /// 아침화면에서 히로인이 누워있다가 일어날 때 호출 되는 Method
    /// </summary>
    public void Stand()
    {
        transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// 누워있는 히로인을 Lie안에 있는 값을 이용해 Tween
    /// </summary>
    public void WakeUp()
    {
        // Turns back from the 90° X tilt that Lie sets to upright over 2 s, then runs onFinished.
        HOTween.To(transform, 2.0f, new TweenParms().Prop("localRotation", Vector3.zero).OnComplete(WakeUpComplete).Ease(EaseType.EaseOutElastic));
    }

    /// <summary>
    /// WakeUp Tween 완료 시 호출되는 Method
    /// </summary>
    private void WakeUpComplete()
    {
        EventDelegate.Execute(onFinished);
    }

    /// <summary>
    /// 인자로 받은 머리장식을 착용하는 Method
    /// </summary>
    /// <param name="data"></param>
    public void SetHead(EquipmentData data)
    {
        // Every head model is hidden first so that at most one stays visible.
        objHeadList.ForEach(value => { value.SetActive(false); });

        // No head item shows the default hair at index 0, unlike body and hand, which show
        // nothing.
        if(data == null)
        {
            objHeadList[DEFAULT_HAIR].SetActive(true);
            objHeadList[DEFAULT_HAIR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
            return;
        }

        // Head ids step by 10 from 0 to 60, and 50 maps to BEAR_HAT rather than a tier. An id not
        // listed leaves every head model hidden.
        switch (data.id)
        {
            case 0:
                objHeadList[TIER0_HELMET].SetActive(true);
                objHeadList[TIER0_HELMET].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 10:
                objHeadList[TIER1_HELMET].SetActive(true);
                objHeadList[TIER1_HELMET].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 20:
                objHeadList[TIER2_HELMET].SetActive(true);
                objHeadList[TIER2_HELMET].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 30:
                objHeadList[TIER3_HELMET].SetActive(true);
                objHeadList[TIER3_HELMET].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 40:
                objHeadList[TIER4_HELMET].SetActive(true);
                objHeadList[TIER4_HELMET].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 50:
                objHeadList[BEAR_HAT].SetActive(true);
                objHeadList[BEAR_HAT].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
            break;
            case 60:
                objHeadList[TIER5_HELMET].SetActive(true);
                objHeadList[TIER5_HELMET].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
            break;
        }
    }

    /// <summary>
    /// 인자로 받은 몸장식을 착용하는 Method
    /// </summary>
    /// <param name="data"></param>
    public void SetBody(EquipmentData data)
    {
        // Every body model is hidden first so that at most one stays visible.
        objBodyList.ForEach(value => { value.SetActive(false); });

        if (data == null)
            return;

        // Body ids end in 1, with 51 mapped to GOLEM_ARMOR. An id not listed leaves every body
        // model hidden.
        switch (data.id)
        {
            case 1:
                objBodyList[TIER0_ARMOR].SetActive(true);
                objBodyList[TIER0_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 11:
                objBodyList[TIER1_ARMOR].SetActive(true);
                objBodyList[TIER1_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 21:
                objBodyList[TIER2_ARMOR].SetActive(true);
                objBodyList[TIER2_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 31:
                objBodyList[TIER3_ARMOR].SetActive(true);
                objBodyList[TIER3_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 41:
                objBodyList[TIER4_ARMOR].SetActive(true);
                objBodyList[TIER4_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 51:
                objBodyList[GOLEM_ARMOR].SetActive(true);
                objBodyList[GOLEM_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
            case 61:
                objBodyList[TIER5_ARMOR].SetActive(true);
                objBodyList[TIER5_ARMOR].GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                break;
        }
    }

    /// <summary>
    /// 인자로 받은 무기를 착용하는 Method
    /// </summary>
    /// <param name="data"></param>
    public void SetHand(EquipmentData data)
    {
        // The cases below set no shader, so this loop returns every hand model to Diffuse. Dead
        // leaves them on Alpha.
        objHandList.ForEach(value => { value.SetActive(false); 
            if(!value.GetComponent<Renderer>().material.shader.Equals(ShaderManager.instance.GetShader("Diffuse")))
            {
                value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
            }
        });

        if (data == null)
            return;

        // Hand ids end in 2 for swords, 3 for spears and 4 for axes, by tier in tens. 52 and 53
        // are the gauntlet and the scythe.
        switch (data.id)
        {
            case 2:
                objHandList[TIER0_SWORD].SetActive(true);
                break;
            case 12:
                objHandList[TIER1_SWORD].SetActive(true);
                break;
            case 22:
                objHandList[TIER2_SWORD].SetActive(true);
                break;
            case 32:
                objHandList[TIER3_SWORD].SetActive(true);
                break;
            case 42:
                objHandList[TIER4_SWORD].SetActive(true);
                break;
            case 62:
                objHandList[TIER5_SWORD].SetActive(true);
                break;
            case 3:
                objHandList[TIER0_SPEAR].SetActive(true);
                break;
            case 13:
                objHandList[TIER1_SPEAR].SetActive(true);
                break;
            case 23:
                objHandList[TIER2_SPEAR].SetActive(true);
                break;
            case 33:
                objHandList[TIER3_SPEAR].SetActive(true);
                break;
            case 43:
                objHandList[TIER4_SPEAR].SetActive(true);
                break;
            case 63:
                objHandList[TIER5_SPEAR].SetActive(true);
                break;
            case 4:
                objHandList[TIER0_AXE].SetActive(true);
                break;
            case 14:
                objHandList[TIER1_AXE].SetActive(true);
                break;
            case 24:
                objHandList[TIER2_AXE].SetActive(true);
                break;
            case 34:
                objHandList[TIER3_AXE].SetActive(true);
                break;
            case 44:
                objHandList[TIER4_AXE].SetActive(true);
                break;
            case 64:
                objHandList[TIER5_AXE].SetActive(true);
                break;
            case 52:
                objHandList[BEHEMOTH_GAUNTLET].SetActive(true);
                break;
            case 53:
                objHandList[HYDRA_SCYTHE].SetActive(true);
                break;
        }
    }

    #region Method : 진격 시 히로인의 상황
    /// <summary>
    /// 진격 시 몬스터에게 가고 있는 히로인에 대한 up & down Tween과 Rotation을 처리하는 Method
    /// </summary>
    public void UpAndDown()
    {
        // Stopping by name works because LookAt starts the coroutine by name. Otherwise it would
        // keep overwriting the rotation this tween drives.
        StopCoroutine("CorLookAt");

        transform.eulerAngles = Vector3.zero;

        int rand = 0;

        // Each bob spins a full turn left, a full turn right, or not at all, with equal odds.
        switch (Random.Range(0, 3))
        {
            case 0:
                rand = 360;
                break;
            case 1:
                rand = -360;
                break;
            case 2:
                rand = 0;
                break;
        }

        // Snapping to the start first makes every bob begin from the same height.
        transform.localPosition = initPos;        
        // The yoyo loop goes up to endPos and back, 0.85 s each way, about 1.7 s in all. The spin
        // is relative to the current rotation.
        HOTween.To(transform, 0.85f, new TweenParms().Prop("localPosition", endPos).
                                                        Prop("rotation", new Vector3(0f, rand, 0f), true).
                                                        Loops(2, LoopType.YoyoInverse).
                                                        Ease(EaseType.EaseOutSine));
    }

    /// <summary>
    /// 파라미터로 받은 오브젝트를 바라보게 하는 Method
    /// </summary>
    /// <param name="tfTarget">바라볼 오브젝트의 트랜스폼</param>
    public void LookAt(Transform tfTarget)
    {
        // Restarting ensures only one look coroutine runs at a time.
        StopCoroutine("CorLookAt");
        StartCoroutine("CorLookAt", tfTarget);
        tfCurObject = tfTarget;
    }

    /// <summary>
    /// 히로인이 바라보고 있는 것을 중지하는 Method
    /// </summary>
    public void LookAtFront()
    {
        StopCoroutine("CorLookAt");
        StartCoroutine("CorLookAt", tfInitLook);
        tfCurObject = tfInitLook;
    }
    #endregion

    #region Method : 상황별 애니메이션 처리를 위한 Method
    /// <summary>
    /// 히로인의 방향을 조정하는 코루틴
    /// </summary>
    /// <param name="tfTarget">바라볼 오브젝트의 트랜스폼</param>
    /// <returns></returns>
    private IEnumerator CorLookAt(Transform tfTarget)
    {
        while (true)
        {
            // tfTarget must not be null, because its local position is read on every pass and used
            // as the look direction.
            Quaternion qtEnd = Quaternion.LookRotation(tfTarget.localPosition);
            Vector3 rotEnd = qtEnd.eulerAngles;
            // The yaw is offset by 180° from the look rotation before blending.
            rotEnd.y -= 180f;
            qtEnd.eulerAngles = rotEnd;
            // Each frame closes 25% of the remaining angle, so after three frames about 58% is
            // covered (1 - 0.75³). It never lands exactly and runs until stopped.
            transform.localRotation = Quaternion.Lerp(transform.localRotation, qtEnd, 0.25f);

            // Runs once per rendered frame, so the turn speed depends on frame rate.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 히로인의 단순 공격을 처리하는 Method
    ///     ATTACK ZERO STEP
    /// </summary>
    /// <param name="dmg">공격 시 몬스터에게 입힐 데미지</param>
    /// <param name="monsterDead">몬스터의 죽을 수 있는지 여부</param>
    /// <param name="battleCategory">현재 배틀 상태</param>
    public void AttackZeroStep(float dmg, bool monsterDead, BATTLE_CATEGORY battleCategory, bool bMiss, bool bCrit)
    {
        // First of three chained steps: squash to 0.8 height in 0.083 s, lunge, then return. The
        // whole attack takes about 0.58 s.
        HOTween.To(transform, 0.083f, new TweenParms().Prop("localScale", new Vector3(1f, 0.8f, 1f)).Ease(EaseType.EaseOutSine).OnStepComplete(AttackOneStep));

        // The arguments are kept in fields because the tween callbacks take none. A new call
        // before the chain ends overwrites them.
        this.dmg = dmg;
        this.monsterDead = monsterDead;
        this.battleCategory = battleCategory;
        this.bMiss = bMiss;
        this.bCrit = bCrit;
    }

    /// <summary>
    /// 히로인의 단순 공격을 처리하는 Method
    ///     ATTACK ONE STEP
    /// </summary>
    private void AttackOneStep()
    {
        // Half the target's world position, i.e. the midpoint between the world origin and the
        // target, at the heroine's current height. A target at (0, 0, 6) gives x 0, z 3.
        // tfCurObject must be set.
        Vector3 pos = tfCurObject.transform.position / 2f;
        pos.y = transform.position.y;

        // The lunge also restores full scale from the squash.
        HOTween.To(transform, 0.166f, new TweenParms().Prop("position", pos).
                                                        Prop("localScale", new Vector3(1f, 1f, 1f)).
                                                        Ease(EaseType.EaseOutSine).
                                                        OnStepComplete(AttackTwoStep));
        Jump();
    }

    /// <summary>
    /// 히로인의 단순 공격을 처리하는 Method
    ///     ATTACK TWO STEP
    /// </summary>
    private void AttackTwoStep()
    {
        // A miss shows the localized miss text and skips the screen shake.
        if (bMiss)
        {
            MonsterDamagedUI.instance.SetDamaged(LocalData.languagePack.commonDic["miss"]);
            AudioManager.instance.OneShot(SOUND_ONESHOT.MISS);
        }
        else
        {
            MonsterDamagedUI.instance.SetDamaged(dmg);
            AudioManager.instance.OneShot(SOUND_ONESHOT.ATTACK);
            Shake.instance.Attack();
        }
        // Runs on a miss as well as on a hit.
        GameManager.instance.UpdateEquipedHandItemCondition();

        if (monsterDead)
        {
            // Cleared so the death handling runs only once per attack.
            monsterDead = false;

            switch (battleCategory)
            {
                case BATTLE_CATEGORY.DEFAULT_BATTLE:
                    BattleManager.instance.DefaultMonsterDead();
                    // Only a default battle spawns chests, 0.5 s after the kill.
                    ChestsManager.instance.DelayedActiveObjectsSet(0.5f);
                    break;
                case BATTLE_CATEGORY.RAID_BATTLE:
                    BattleManager.instance.RaidMonsterDead();
                    break;
                case BATTLE_CATEGORY.BOSS_BATTLE:
                    BattleManager.instance.BossMonsterDead();
                    break;
            }
            // After a kill the heroine faces front and the camera stops tracking the target.
            Character.instance.LookAtFront();

            CamTween.instance.NotLookAtTarget();
        }

        HOTween.To(transform, 0.333f, new TweenParms().Prop("localPosition", initPos).Ease(EaseType.EaseOutSine));
    }

    /// <summary>
    /// 진격 시 히로인이 데미지를 받는 Method
    ///     DEMAGED ONE STEP
    /// </summary>
    public void DemagedOneStep()
    {
        // Hops 1.5 up from the current local position in 0.1 s, then bounces back to the start in
        // 0.4 s.
        HOTween.To(transform, 0.10f, new TweenParms().Prop("localPosition", new Vector3(0f, 1.5f, 0f), true).
                                                        Ease(EaseType.EaseOutSine).
                                                        OnStepComplete(DemagedTwoStep));
    }

    /// <summary>
    /// 진격 시 히로인이 데미지를 받는 Method
    ///     DEMAGED TWO STEP
    /// </summary>
    private void DemagedTwoStep()
    {
        HOTween.To(transform, 0.40f, new TweenParms().Prop("localPosition", initPos).Ease(EaseType.EaseOutBounce));
    }

    /// <summary>
    /// 진격 시 히로인의 체력이 0이 되어서 죽는 Method
    /// </summary>
    public void Dead()
    {
        Color colorTo;

        // Only visible models fade. The Alpha shader is set first, and the color is reset to
        // opaque white so every fade starts from full over 1 s.
        objHeadList.ForEach(value =>
        {
            if (value.activeSelf)
            {
                value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Alpha");
                value.GetComponent<Renderer>().material.color = Color.white;
                colorTo = value.GetComponent<Renderer>().material.color;
                colorTo.a = 0f;
                HOTween.To(value.transform.GetComponent<Renderer>().material, 1f, new TweenParms().Prop("color", colorTo).Ease(EaseType.EaseOutSine));
            }
        });

        objBodyList.ForEach(value =>
        {
            if (value.activeSelf)
            {
                value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Alpha");
                value.GetComponent<Renderer>().material.color = Color.white;
                colorTo = value.GetComponent<Renderer>().material.color;
                colorTo.a = 0f;
                HOTween.To(value.transform.GetComponent<Renderer>().material, 1f, new TweenParms().Prop("color", colorTo).Ease(EaseType.EaseOutSine));
            }
        });

        objHandList.ForEach(value =>
        {
            if (value.activeSelf)
            {
                value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Alpha");
                value.GetComponent<Renderer>().material.color = Color.white;
                colorTo = value.GetComponent<Renderer>().material.color;
                colorTo.a = 0f;
                HOTween.To(value.transform.GetComponent<Renderer>().material, 1f, new TweenParms().Prop("color", colorTo).Ease(EaseType.EaseOutSine));
            }
        });

        // Clothes fade only when a clothes slot exists.
        if(LocalData.clothesSlot != null)
        {
            objClothList.ForEach(value =>
            {
                if (value.activeSelf)
                {
                    value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Alpha");
                    value.GetComponent<Renderer>().material.color = Color.white;
                    colorTo = value.GetComponent<Renderer>().material.color;
                    colorTo.a = 0f;
                    HOTween.To(value.transform.GetComponent<Renderer>().material, 1f, new TweenParms().Prop("color", colorTo).Ease(EaseType.EaseOutSine));
                }
            });
        }

        Model.instance.Dead();
    }
    #endregion

    /// <summary>
    /// 진격 시 게임이 end 상태가 됬을 시 히로인을 clear 또는 idle 상태로 리셋시키는 Method
    /// </summary>
    public void Reset()
    {
        // This stops the look coroutine but does not kill running HOTween tweens.
        StopAllCoroutines();
        transform.localRotation = Quaternion.identity;
        tfCurObject = null;
        // Shaders go back to Diffuse after Dead's Alpha, and all gear is hidden. The Set methods
        // must be called again to show any of it.
        objHeadList.ForEach(value => {  value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                                        value.SetActive(false); });
        objBodyList.ForEach(value => {  value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                                        value.SetActive(false); });
        objHandList.ForEach(value => {  value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                                        value.SetActive(false); });
        objClothList.ForEach(value => { value.GetComponent<Renderer>().material.shader = ShaderManager.instance.GetShader("Diffuse");
                                        value.SetActive(false); });
        Model.instance.Reset();
    }
}
