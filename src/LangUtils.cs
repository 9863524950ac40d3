/*
 * On Start, fills this object's Text with the string for KeyName, fetched from the Lua function
 * GetLangValue in Game. A missing Text component or an empty key logs an error and leaves the text
 * as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangUtils : MonoBehaviour {

    /// <summary>
    /// 字符串的KEY
    /// </summary>
    public string KeyName;

	// Use this for initialization
	void Start () 
    {
        var go = this.gameObject.GetComponent<Text>();
        if (go == null)
        {
            Debug.LogError("LangUtils error, can't find text component, gameObjectName = " + this.gameObject);
            return;
        }

        if (string.IsNullOrEmpty(KeyName))
        {
            Debug.LogError("LangUtils error, input KeyName is null, gameObjectName = " + this.gameObject);
            return;
        }

        // 调用Lua脚本获取string值
        var outputs = Util.CallMethod("Game", "GetLangValue", KeyName);
        // If Lua returns no values the text keeps whatever it held before.
        if (outputs != null && outputs.Length > 0)
        {
            go.text = outputs[0].ToString();
        }
        
	}
}
