using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The one facade of the program: StartUp makes the managers, GetManager finds them by name.
/// </summary>
public class AppFacade
{
    private static readonly AppFacade _instance = new AppFacade();
    private readonly Dictionary<string, Manager> _managers = new Dictionary<string, Manager>();

    public static AppFacade Instance
    {
        get { return _instance; }
    }

    public void StartUp()
    {
        var gameManager = new GameObject("GameManager");
        _managers["LuaManager"] = gameManager.AddComponent<LuaManager>();
        var network = gameManager.AddComponent<KpNetworkManager>();
        network.Init();
        _managers["KpNetworkManager"] = network;
        Debug.Log("AppFacade StartUp: " + string.Join(", ", _managers.Keys));
    }

    /// <summary>
    /// Null for a name it does not hold.
    /// </summary>
    public T GetManager<T>(string typeName) where T : Manager
    {
        Manager manager;
        _managers.TryGetValue(typeName, out manager);
        return manager as T;
    }
}
