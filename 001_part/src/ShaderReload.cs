/*
 * Calls Shader.ClearAll and logs a message on every frame the R key is held.
 */
using UnityEngine;

public class ShaderReload : MonoBehaviour {
    public float asdf = 1.0f;
    public ShaderReload() {}
    
    public void Update()
    {
        if(Input.GetKey("r"))
        {
            Debug.Log("afsd");
            Shader.ClearAll();
        }
    }
}
