/*
 * Swaps the character's head, body and hair meshes and materials per character, picks which coat
 * child, if any, replaces the bare body, and fades the three renderers out on death. Init, called
 * from the singleton's Awake, caches the filters and renderers that SetModel, Dead and Reset use;
 * Start collects the coat children both SetClothes overloads switch between. Reset undoes the
 * death shader swap and any coat.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class Model : MonoSingleton<Model> {
    public GameObject objHair;
    public GameObject objHead;
    public GameObject objBody;
    public GameObject objClothes;
    public Mesh[] mhHeadArr;
    public Mesh[] mhBodyArr;
    public Mesh[] mhHairArr;
    public Material[] mtHeadArr;
    public Material[] mtBodyArr;
    public Material[] mtHairArr;

    /// <summary>
    /// Filled in Start from the children of objClothes in hierarchy order, so element 0 is the
    /// first child and element 1 the second; both SetClothes overloads index these two directly.
    /// </summary>
    private List<GameObject> objClothesList = new List<GameObject>();

    private MeshFilter mfHead;
    private MeshRenderer mrHead;

    private MeshFilter mfBody;
    private MeshRenderer mrBody;

    private MeshFilter mfHair;
    private MeshRenderer mrHair;
    void Start() {
        for(int i = 0; i < objClothes.transform.childCount; ++i) {
            objClothesList.Add(objClothes.transform.GetChild(i).gameObject);
            objClothes.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the body and every coat first, so after the call at most one of them is visible.
    /// </summary>
    public void SetClothes(EquipmentData data) {
        objBody.SetActive(false);

        objClothesList.ForEach(value => {
            value.SetActive(false);
        });

        // A null item counts as wearing nothing and brings the bare body back.
        if(data == null) {
            objBody.SetActive(true);
            return;
        }

        // Only ids 8 and 18 show a coat. Any other id shows the body, as with no clothes.
        switch(data.id) {
            case 8:
                objClothesList[0].SetActive(true);
            break;
            case 18:
                objClothesList[1].SetActive(true);
            break;
            default:
                objBody.SetActive(true);
            break;
        }
    }

    /// <summary>
    /// Same show-one rule as the item overload, keyed by coat state: NONE shows the body, RAIN_COAT
    /// the first coat child, WINTER_COAT the second.
    /// </summary>
    public void SetClothes(COAT_STATE coatState) {
        objBody.SetActive(false);
        objClothesList.ForEach(value => {
            value.SetActive(false);
        });

        switch(coatState) {
        case COAT_STATE.NONE:
            objBody.SetActive(true);
            break;
        case COAT_STATE.RAIN_COAT:
            objClothesList[0].SetActive(true);
            break;
        case COAT_STATE.WINTER_COAT:
            objClothesList[1].SetActive(true);
            break;
        }
    }

    public override void Init() {
        base.Init();

        mfHead = objHead.GetComponent<MeshFilter>();
        mrHead = objHead.GetComponent<MeshRenderer>();
        mfBody = objBody.GetComponent<MeshFilter>();
        mrBody = objBody.GetComponent<MeshRenderer>();
        mfHair = objHair.GetComponent<MeshFilter>();
        mrHair = objHair.GetComponent<MeshRenderer>();
    }
    /// <summary>
    /// The enum's integer value indexes all six arrays, so each must list characters in the enum's
    /// order; for example index 2 takes element 2 of the head, body and hair meshes and materials.
    /// </summary>
    public void SetModel(CHARACTER_INDEX characterIndex) {
        // 머리
        mfHead.mesh = mhHeadArr[(int)characterIndex];
        mrHead.material = mtHeadArr[(int)characterIndex];

        // 몸통
        mfBody.mesh = mhBodyArr[(int)characterIndex];
        mrBody.material = mtBodyArr[(int)characterIndex];

        // 머리카락
        mfHair.mesh = mhHairArr[(int)characterIndex];
        mrHair.material = mtHairArr[(int)characterIndex];
    }
    
    public void Dead() {
        mrHead.material.shader = MonoSingleton<ShaderManager>.instance.GetShader("Alpha");
        mrBody.material.shader = MonoSingleton<ShaderManager>.instance.GetShader("Alpha");
        mrHair.material.shader = MonoSingleton<ShaderManager>.instance.GetShader("Alpha");

        // Forcing white before reading the color makes each fade run from opaque white to white
        // with alpha 0 over 1 second, whatever tint the material had.
        mrHead.material.color = Color.white;
        Color c = mrHead.material.color;
        c.a = 0;
        HOTween.To(mrHead.material, 1f, new TweenParms().Prop("color", c).Ease(EaseType.EaseOutSine));

        mrBody.material.color = Color.white;
        c = mrBody.material.color;
        c.a = 0;
        HOTween.To(mrBody.material, 1f, new TweenParms().Prop("color", c).Ease(EaseType.EaseOutSine));

        mrHair.material.color = Color.white;
        c = mrHair.material.color;
        c.a = 0;
        HOTween.To(mrHair.material, 1f, new TweenParms().Prop("color", c).Ease(EaseType.EaseOutSine));
    }

    public void Reset() {
        objBody.SetActive(true);
        objClothesList.ForEach(value => {
            value.SetActive(false);
        });

        // Puts back the Diffuse shader that Dead replaced with Alpha.
        mrHead.material.shader = MonoSingleton<ShaderManager>.instance.GetShader("Diffuse");
        mrBody.material.shader = MonoSingleton<ShaderManager>.instance.GetShader("Diffuse");
        mrHair.material.shader = MonoSingleton<ShaderManager>.instance.GetShader("Diffuse");
        objHair.SetActive(true);
    }
}
