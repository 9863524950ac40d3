/*
 * Unity calls Start once, so StartUp builds the managers once.
 */
using UnityEngine;

public class Main : MonoBehaviour {
    void Start()
    {
        AppFacade.Instance.StartUp();   //启动游戏
    }
}
