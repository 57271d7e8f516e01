/*
 * Shows or hides a mask panel; SetClipTexture picks the texMaskArr entry at the enum's integer
 * value, which becomes null via "as" when not a Texture2D.
 */
using UnityEngine;

public class MaskPanalManager : MonoSingleton<MaskPanalManager> {
    public Texture[] texMaskArr;

    public GameObject objMaskPanal;

    UIPanel panal;

    public override void Init() {
        base.Init();

        panal = objMaskPanal.GetComponent<UIPanel>();
    }

    public void SetActivate(bool value) {
        objMaskPanal.SetActive(value);
    }

    public void SetClipTexture(TUTORIAL_FOCUS_MASK_TYPE maskType, Vector2 offset) {
        panal.clipOffset = offset;
        panal.clipTexture = texMaskArr[(int)maskType] as Texture2D;
    }
}
