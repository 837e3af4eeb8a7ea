using System;
using LANNOLIX.NewRelic;

/// <summary>
/// A factory used for creating instances of the IInsightsController interface
/// used for interacting with the New Relic Insights API.
/// </summary>
public static class InsightsControllerFactory
{
	/// <summary>
	/// Creates an instance of the IInsightsController interface implemented according
	/// to the ManagerMode of the application.
	/// The IInsightsController implementations correspond directly to ManagerMode.Options.
	/// As such, a correct interface should be constructed exactly according to the parameterized ManagerMode.
	/// </summary>
	/// <param name="mode">The active mode being executed of the client</param>
	/// <param name="uri">The URI for the New Relic endpoint data is sent to</param>
	/// <param name="key">The key needed to submit data to the New Relic endpoint</param>
	/// <exception cref="ArgumentException">Thrown when an invalid option value is parameterized</exception>
	public static IInsightsController CreateForMode(ManagerMode.Option mode, string key, string uri) {
		// Each call returns a new controller. Only Default uses key and uri. Kiosk drops every
		// event and Mock throws on every member. Note that key comes before uri in the signature;
		// both are strings, so a swapped call still compiles.
		switch(mode) {
			case ManagerMode.Option.Default: return new DefaultInsightsController(key, uri);
			case ManagerMode.Option.Kiosk: return new KioskInsightsController();
			case ManagerMode.Option.Mock: return new MockInsightsController();
			// If a ManagerMode.Option is added without a case here, this throws during
			// NewRelicManager.Initialize.
			default: throw new ArgumentException($"No interface implemented for ManagerMode {mode}");
		}
	}
	
	/// <summary>
	/// Retrieves the ManagerMode instance from a manager reference and then
	/// delegates to CreateForMode.
	/// </summary>
	/// <param name="manager">A New Relic manager</param>
	/// <param name="uri">The URI for the New Relic endpoint data is sent to</param>
	/// <param name="key">The key needed to submit data to the New Relic endpoint</param>
	/// <exception cref="ArgumentException">Thrown when an invalid option value is parameterized</exception>
	public static IInsightsController Create(NewRelicManager manager, string key, string uri) {
		// The mode is read once, so the returned controller keeps the mode that was active at
		// creation.
		var mode = ManagerMode.GetModeForManager(manager);
		return CreateForMode(mode, key, uri);
	}
}
