/*
 * Finds two mobile shaders once in Init and returns them by key; GetShader with no argument
 * returns the alpha variant.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShaderManager : MonoSingleton<ShaderManager>
{
    Dictionary<string, Shader> sdDic = new Dictionary<string, Shader>();

    public override void Init()
    {
        // Dictionary.Add throws on a repeated key, so Init can run only once per instance.
        base.Init();
        sdDic.Add("Alpha", Shader.Find("Mobile/DiffuseAlpha"));
        sdDic.Add("Diffuse", Shader.Find("Mobile/Diffuse"));
    }

    public Shader GetShader(string name = "Alpha")
    {
        // An unknown name throws KeyNotFoundException.
        return sdDic[name];
    }
}
