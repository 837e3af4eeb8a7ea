/*
 * Singleton front end for telemetry in the scene. Initialize finds or adds a TelemetryComponent,
 * builds the controller for the current manager mode from that component's manager, keeps the
 * component across scene loads, and restores both verbosity bars from PlayerPrefs. Everything else
 * delegates to that controller. Before Initialize runs the controller is null: Send and AddToQueue
 * then silently do nothing, while DataCache, SessionId and the verbosity properties would throw
 * NullReferenceException.
 */
using LANNOLIX.Telemetry;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class TelemetryManagerWrapper : ManagerSingleton<TelemetryManagerWrapper>
{
    private TelemetryComponent _telemetryComponent;
    private ITelemetryController _telemetryController;

    #region ManagerSingleton
    public override List<Type> Dependencies { get { return new List<Type>(new Type[] { typeof(DebugManager), typeof(GameSettingsEndpoint) }); } }
    #endregion

    #region Public Methods

    public IDictionary<string, object> DataCache { get { return _telemetryController.DataCache; } }

    public Guid SessionId { get { return _telemetryController.sessionId; } }

    protected override IEnumerator Initialize()
    {
        // An existing TelemetryComponent anywhere in the scene is reused, so only one exists when
        // the wrapper starts.
        _telemetryComponent = FindObjectOfType<TelemetryComponent>();
        if (_telemetryComponent == null)
        {
            _telemetryComponent = this.gameObject.AddComponent<TelemetryComponent>();
        }

        _telemetryController = TelemetryControllerFactory.Create(this, _telemetryComponent.manager);

        // Unity applies DontDestroyOnLoad to the component's whole GameObject. When the component
        // was added just above, that is this wrapper's own object.
        DontDestroyOnLoad(_telemetryComponent);

        // Load verbosity prefs
        int eventVerbosityValue = PlayerPrefs.GetInt("TELEMETRY_EVENT_VERBOSITY", (int)Verbosity.Default);
        // The private setter is used so that restoring does not write the same value back to
        // PlayerPrefs.
        this.setEventVerbosity((Verbosity)eventVerbosityValue);
        int logVerbosityValue = PlayerPrefs.GetInt("TELEMETRY_LOG_VERBOSITY", (int)Verbosity.Verbose);
        this.setLogVerbosity((Verbosity)logVerbosityValue);

        if (DebugManager.instance)
        {
            DebugManager.instance.AddManagerModeDebugDropdown<ManagerMode.Option>(this);
        }

        yield break;
    }

    public void Send(TelemetryEvent telemetryEvent)
    {
        _telemetryController?.Send(telemetryEvent);
    }

    public void AddToQueue(IQueuedTelemetryEvent queuedEvent)
    {
        _telemetryController?.AddToQueue(queuedEvent);
    }

    public Verbosity eventVerbosity
    {
        get
        {
            return _telemetryController.EventVerbosityBar;
        }
        set
        {
            // Assigning the current value is ignored, so PlayerPrefs is written only on a real
            // change; the logging property below follows the same rule.
            if (value == _telemetryController.EventVerbosityBar)
            {
                return;
            }
            this.setEventVerbosity(value);
            PlayerPrefs.SetInt("TELEMETRY_EVENT_VERBOSITY", (int)value);
        }
    }
    private void setEventVerbosity(Verbosity value)
    {
        _telemetryController.EventVerbosityBar = value;
    }

    public Verbosity logVerbosity
    {
        get
        {
            return _telemetryController.LoggingVerbosityBar;
        }
        set
        {
            if (value == _telemetryController.LoggingVerbosityBar)
            {
                return;
            }
            this.setLogVerbosity(value);
            PlayerPrefs.SetInt("TELEMETRY_LOG_VERBOSITY", (int)value);
        }
    }
    private void setLogVerbosity(Verbosity value)
    {
        _telemetryController.LoggingVerbosityBar = value;
    }

    #endregion
}
