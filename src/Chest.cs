using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 골드상자 오브젝트를 컨트롤하는 Class
/// </summary>
public class Chest : MonoBehaviour, IFieldItem
{
    /// <summary>
    /// 골드가 되는 트랜스폼
    /// </summary>
    public Transform tfTopPivot = null;

    /// <summary>
    /// 골드의 Material을 가져오기 위한 변수
    /// </summary>
    public MeshRenderer[] mrArr = null;

    /// <summary>
    /// Material 배열
    /// </summary>
    private Material[] mtArr = null;

    /// <summary>
    /// 상자의 Mesh 처리를 위한 변수
    /// </summary>
    public MeshFilter mfTop = null;    
    public MeshFilter mfBottom = null;
    public MeshRenderer mrTop = null;
    public MeshRenderer mrBottom = null;    

    void Awake()
    {
        // Renderer.material gives a per-renderer copy, so color tweens affect only this chest.
        mtArr = new Material[mrArr.Length];
        for(int i = 0; i < mrArr.Length; i++)
        {
            mtArr[i] = mrArr[i].material;
        }

        // Stays hidden until activated.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 상자 윗부분 Mesh 설정 Method
    /// </summary>
    public void SetMeshTop(Mesh mesh, Material material)
    {
        mfTop.mesh = mesh;
        mrTop.material = material;
    }

    /// <summary>
    /// 상자 아랫부분 Mesh 설정 Method
    /// </summary>
    public void SetMeshBottom(Mesh mesh, Material material)
    {
        mfBottom.mesh = mesh;
        mrBottom.material = material;
    }

    /// <summary>
    /// 상자 Mesh 변경 시 참조를 다시 걸기 위한 Method
    /// </summary>
    public void MaterialReallocation()
    {
        // After a mesh or material swap the cache must point at the new instances. Activate calls
        // this every time, so only the top and bottom are tweened afterwards.
        mtArr = new Material[2] { mrTop.material, mrBottom.material };
    }

    /// <summary>
    /// 상자 위치 & 메테리얼 초기화
    /// </summary>
    public void Reset()
    {
        tfTopPivot.transform.localRotation = Quaternion.identity;

        // Tween ids include the object name, so chests need distinct names, or a reset kills
        // another chest's tweens.
        HOTween.Kill("open_" + name);
        HOTween.Kill("activate_" + name);
        HOTween.Kill("deactivate_" + name);

        for (int i = 0; i < mtArr.Length; i++)
        {
            // Alpha 0 leaves the chest invisible until the next activation.
            mtArr[i].color = new Color(1f, 1f, 1f, 0f);
        }

        gameObject.SetActive(false);
    }

    #region Field Item Interface
    void IFieldItem.Activate()
    {
        gameObject.SetActive(true);
        Activate();
    }

    /// <summary>
    /// 상자 출현 Method
    /// </summary>
    public void Activate()
    {
        Color color = Color.white;
        MaterialReallocation();

		for(int i = 0; i < mtArr.Length; i++) {
			mtArr[i].shader = ShaderManager.instance.GetShader("Alpha");
			color.a = 0f;
			mtArr[i].color = color;

            color.a = 1f;

            // One tween per material, so ActivateOnComplete runs twice for top and bottom, calling
            // EnableRoundChangeFlag each time.
            HOTween.To(mtArr[i], 0.5f, new TweenParms().Prop("color", color)
                                                    .Id("activate_" + name)
                                                    .Ease(EaseType.EaseOutSine)
                                                    .OnComplete(ActivateOnComplete));
        }
	}

    void IFieldItem.Deactivate()
    {        
        // The 0.41 s fade and the 0.4 s lid opening run together.
        Deactivate();
        Open();
    }

	/// <summary>
	/// 상자 제거 Method
	/// </summary>
	public void Deactivate() {
        Color color;

		for(int i = 0; i < mtArr.Length; i++) {
			mtArr[i].shader = ShaderManager.instance.GetShader("Alpha");
            color = mtArr[i].color;
            color.a = 0f;
            HOTween.To(mtArr[i], 0.41f, new TweenParms().Prop("color", color)
                                                .Ease(EaseType.EaseOutSine)
                                                .Id("deactivate_" + name)
                                                .OnComplete(DeactivateOnComplete));
		}
	}

    /// <summary>
    /// 상자르 여는 Method
    /// </summary>
    public void Open()
    {
        // Swings the lid −135° about X relative to its current rotation.
        HOTween.To(tfTopPivot, 0.4f, new TweenParms().Prop("rotation", new Vector3(-135f, 0f, 0f), true)
                                                        .Ease(EaseType.EaseOutCirc)
                                                        .Id("open_" + name));
    }
    #endregion

    #region Method : HOTween Complete
    /// <summary>
    /// 상자 출현 Tween 완료시 호출 Method
    /// </summary>
    private void ActivateOnComplete()
    {
        GameManager.instance.EnableRoundChangeFlag();

        for (int i = 0; i < mtArr.Length; i++)
        {
            mtArr[i].shader = ShaderManager.instance.GetShader("Diffuse");
        }
    }

    /// <summary>
    /// 상자 제거 Tween 완료 시 호출 Method
    /// </summary>
    private void DeactivateOnComplete()
    {
        // Also kills any remaining tweens with these ids and hides the chest.
        Reset();
    }
    #endregion
}
