/*
 * Drives the performance run. The object survives scene loads and instantiates each manager prefab
 * as a child, awaiting InitializeManager in order on those with a ManagerBase. It then loads the
 * listed scenes one by one, executing each scene's test and loading the next scene when that
 * test's onComplete fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LANNOLIX.Tests.Perf
{
  public class PerfMainLoader : MonoBehaviour
  {
    [SerializeField]
    List<string> scenes;

    int _sceneIndex = 0;

    [SerializeField]
    private GameObject[] _managerPrefabs;

    private bool _isInitialized = false;

    void Start()
    {
      GameObject.DontDestroyOnLoad(gameObject);
      StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
      foreach (var prefab in _managerPrefabs)
      {
        var manager_go = GameObject.Instantiate(prefab, this.transform);
        var manager = manager_go.GetComponent<ManagerBase>();
        if (manager)
        {
          Debug.Log($"{manager}.Initialize()");
          yield return manager.InitializeManager();
          Debug.Log($"{manager} initialized");
        }
      }

      StartCoroutine(LaunchNextScene());
    }

    IEnumerator LaunchNextScene()
    {
      if (scenes.Count > _sceneIndex)
      {
        // Example with scenes A and B: A loads and the index becomes 1; its completion loads B and
        // sets the index to 2; the next call logs that no scenes remain.
        SceneManager.LoadSceneAsync(scenes[_sceneIndex]).completed += operation =>
        {
          _sceneIndex++;
          var test = GameObject.FindObjectOfType<AbstractPerfTestScene>();
          test.onComplete = OnSceneComplete;
          test.Execute();
        };
      }
      else
      {
        Debug.Log("No More Scenes To Launch");
      }

      yield break;
    }

    void OnSceneComplete(AbstractPerfTestScene obj)
    {
      StartCoroutine(LaunchNextScene());
    }
  }
}
