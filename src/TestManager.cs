/*
 * Debug overlay: it shows the test panel, a smoothed FPS readout, a block-state label and, after a
 * one-second delay, the current language.
 */
using System.Collections;
using UnityEngine;

public class TestManager : MonoSingleton<TestManager>
{
    public GameObject objTestPanal;
    public UILabel lbFps, lbBlock;
    public UILabel lbLanguage;
    float deltaTime, msec, fps;
    bool b = true;

    public override void Init()
    {
        base.Init();
        objTestPanal.SetActive(true);
        StartCoroutine(CorChecker());
    }

    private IEnumerator CorChecker()
    {
        yield return new WaitForSeconds(1f);
        // Waits one second before reading LocalData.curLanguage.
        lbLanguage.text = LocalData.curLanguage.ToString();
    }

    void Update()
    {
        Fps();
    }

    public void SetBlock(bool able)
    {
        if (able)
        {
            lbBlock.text = "true";
            lbBlock.color = Color.blue;
        }
        else
        {
            lbBlock.text = "false";
            lbBlock.color = Color.red;
        }
    }

    private void Fps()
    {
        msec = deltaTime * 1000f;
        fps = 1f / deltaTime;
        // Exponential moving average with weight 0.1. The FPS shown comes from the average as it
        // stood before this frame's update.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        lbFps.text = string.Format("fps {0:0.}", fps);
    }
}
