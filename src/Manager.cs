using UnityEngine;

/// <summary>
/// Base of the managers that AppFacade keeps by name.
/// </summary>
public class Manager : MonoBehaviour
{
}
