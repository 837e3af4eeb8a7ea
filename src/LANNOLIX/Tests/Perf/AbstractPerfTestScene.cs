/*
 * Base for a performance test scene. Execute runs the subclass's Initialize and then Run.
 * Complete, when run as a coroutine, waits for ReportResults before raising onComplete. Log lines
 * collect in one buffer, and result or error files go under the persistent data path, named after
 * the concrete type.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace LANNOLIX.Tests.Perf
{
  public abstract class AbstractPerfTestScene : MonoBehaviour
  {
    public Action<AbstractPerfTestScene> onComplete;

    private FramesPerSecond _framesPerSecond;

    readonly StringBuilder _log = new StringBuilder();

    abstract protected void Initialize();

    abstract protected void Run();

    abstract protected IEnumerator ReportResults();

    protected string GetLogs()
    {
      return _log.ToString();
    }

    protected void L(string message)
    {
      // For example, L("start") appends "L : start" and a newline; W and E differ only in the
      // prefix.
      _log.Append("L : ").Append(message).Append("\n");
    }

    protected void W(string message)
    {
      _log.Append("W : ").Append(message).Append("\n");
    }

    protected void E(string message)
    {
      _log.Append("E : ").Append(message).Append("\n");
    }

    protected string GetErrorFilePath()
    {
      return $"{Application.persistentDataPath}/error_{this.GetType().Name}.txt";
    }

    protected string GetLogOutPath()
    {
      return $"{Application.persistentDataPath}/results_{this.GetType().Name}.txt";
    }

    protected void WriteFile(string filePath, string fileText)
    {
      System.IO.File.WriteAllText(filePath, fileText);
      Debug.Log($"Write Log To : {filePath}");
    }

    public FramesPerSecond framesPerSecond
    {
      get
      {
        // Unity's null check also treats a destroyed counter as missing, so a new one is made on a
        // fresh GameObject.
        if (!_framesPerSecond)
        {
          Debug.Log("Make New FPS Counter");
          _framesPerSecond = new GameObject("Frames Per Second : " + gameObject.name).AddComponent<FramesPerSecond>();
          _framesPerSecond.ResetValues();
        }

        return _framesPerSecond;
      }
    }

    void Awake()
    {
      framesPerSecond.ResetValues();
    }

    public virtual void Execute()
    {
      try
      {
        Initialize();
        Run();
      }
      catch (Exception e)
      {
        Debug.LogError(e);
        WriteFile(this.GetErrorFilePath(), e.Message + "\n" + e.StackTrace);
      }
    }

    protected IEnumerator Complete()
    {
      yield return ReportResults();

      if (onComplete != null)
      {
        onComplete(this);
      }
    }
  }
}
