/*
 * Fades the CanvasGroup on this object after a delay and then calls a Lua function. StartFading
 * stores the timing and callback in fields and restarts a single coroutine. That coroutine waits,
 * lerps alpha each frame, snaps alpha to its final value and then invokes the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

[RequireComponent(typeof(CanvasGroup))]
public class CanvasGroupFadeHelper : MonoBehaviour
{
    private CanvasGroup _myCanvasGroup;

    private float _waitTime;
    private float _fadeTime;
    private float _fadeTimer;

    private LuaFunction _onFadeFinish;


    void Awake()
    {
        _myCanvasGroup = GetComponent<CanvasGroup>();
    }

    public void StartFading(float waitTime, float fadeTime, bool fadeIn, LuaFunction luaFunc)
    {
        _waitTime       = waitTime;
        _fadeTime       = fadeTime;
        _fadeTimer      = 0.0f;
        _onFadeFinish   = luaFunc;

        // A fade still running is replaced, so only one coroutine drives alpha and the callback.
        StopAllCoroutines();
        StartCoroutine(FadeCoroutine(fadeIn));
    }

    IEnumerator FadeCoroutine(bool fadeIn)
    {
        yield return new WaitForSeconds(_waitTime);

        while (_fadeTimer < _fadeTime)
        {
            // With fadeIn true alpha runs from 1 down to 0, otherwise from 0 up to 1; for example
            // fadeTime 0.5 and timer 0.25 gives alpha 0.5.
            _myCanvasGroup.alpha = Mathf.Lerp(fadeIn ? 1 : 0, (fadeIn ? 0 : 1),(_fadeTimer / _fadeTime));
            _fadeTimer += Time.deltaTime;
            yield return null;
        }
        // The loop ends before the fraction reaches 1, so the final alpha is set exactly here;
        // with fadeTime 0 the loop is skipped and only this line applies.
        _myCanvasGroup.alpha = (fadeIn ? 0 : 1);

        if (_onFadeFinish != null)
        {
            _onFadeFinish.Call();
        }
    }
}
