/*
 * Keeps five UnityEvent slots, created in Awake, that other code fills with AddAnimationEvent and
 * clears with RemoveAllAnimationEvents. Each parameterless InvokeAnimationEvent0 to 4 method fires
 * one slot, giving callers such as animation events a fixed method to target per slot.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationEventHelper : MonoBehaviour
{
    private UnityEvent[] _myUnityEventArray;

    void Awake()
    {
        _myUnityEventArray = new UnityEvent[5];
        for (int i = 0; i < _myUnityEventArray.Length; i++)
        {
            _myUnityEventArray[i] = new UnityEvent();
        }
    }

    public void AddAnimationEvent(int animationEventIndex, UnityAction newUnityAction)
    {
        // animationEventIndex must be 0 to 4; other values throw IndexOutOfRangeException, and a
        // call before Awake finds the array still null.
        _myUnityEventArray[animationEventIndex].AddListener(newUnityAction);
    }

    public void RemoveAllAnimationEvents()
    {
        for (int i = 0; i < _myUnityEventArray.Length; i++)
        {
            _myUnityEventArray[i].RemoveAllListeners();
        }
    }

    public void InvokeAnimationEvent0()
    {
        _myUnityEventArray[0].Invoke();
    }

    public void InvokeAnimationEvent1()
    {
        _myUnityEventArray[1].Invoke();
    }

    public void InvokeAnimationEvent2()
    {
        _myUnityEventArray[2].Invoke();
    }

    public void InvokeAnimationEvent3()
    {
        _myUnityEventArray[3].Invoke();
    }

    public void InvokeAnimationEvent4()
    {
        _myUnityEventArray[4].Invoke();
    }
}
