/*
 * Runs the startup consent flow for the logged-in user: privacy and terms toggles, an analytics
 * choice, then an optional account-migration offer. Progress is saved in PlayerPrefs under a key
 * built from the screen name, so a restart resumes at the saved step. Start reads that step,
 * fetches the server's consent contracts when needed, and opens the menu group mapped to the
 * derived step. Button handlers edit consentData, send it with SetConsentInfo and advance
 * curConsentStep by closing one group and opening the next. Migration status is fetched in
 * parallel into migrateUser, which CheckMigrate waits on before it shows the migration menu or
 * closes the flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RainierClientSDK;
using LANNOLIX.Build;
using LANNOLIX.Collections.Reorderable;
using LANNOLIX.PTCS;
using UnityEngine;
using UnityEngine.UI;
using DataTypes = SharedLogicUtils.DataTypes;

public class ConsentFlow : MonoBehaviour, IOverlayBlurProvider {
  private const string PRIVACY_POLICY = "privacy_policy";
  private const string TERMS_OF_USE = "terms_of_use";
  private const string ANALYTICS_FULL = "analytics_full";
  private const string ANALYTICS_PARTIAL = "analytics_partial";
  /// <summary>
  /// Format string for a per-screen-name PlayerPrefs key; Close sets it to 1 and
  /// ConfirmResetConsentFlow deletes it.
  /// </summary>
  private const string consent = "CONSENT_{0}";

  private static ConsentFlow _instance;

  /// <summary>
  /// Finds the scene's ConsentFlow with FindObjectOfType on first use and caches it; stays null
  /// while none exists.
  /// </summary>
  public static ConsentFlow Instance {
    get {
      if (_instance == null)
        _instance = FindObjectOfType<ConsentFlow>();
      return _instance;
    }
  }

  /// <summary>
  /// Static, so the value outlives this component; Start closes at once when an earlier instance
  /// already finished the flow.
  /// </summary>
  public static bool consentDone;

  [SerializeField] private SimpleMessage   simpleMessage;
  [SerializeField] private Image           migrateProgress;
  [SerializeField] private CustomAnimation background;
  [SerializeField] private CanvasGroup     canvasGroup;

  [SerializeField] private Toggle privacy;
  [SerializeField] private Toggle tos;
  [SerializeField] private Button tosConfirm;
  [SerializeField] private Button acceptAnalytics;
  [SerializeField] private Button denyAnalytics;
  [SerializeField] private Button migrate;

  [SerializeField] private GameObject[] debugObjects;

  [SerializeField] private ModalDrawerBuilder                 noMigrationConfirmation;
  [SerializeField] private ModalElementContainer.BlockerState migrationMessageBlockerState;

  [Reorderable (headerName = "ConsentStep To MenuGroup Map")]
  [SerializeField] private ConsentStep2MenuGroupMap consentMenuMap;

  /// <summary>
  /// Minimum pause in ProcessMigrationResponse between two inventory refreshes; 2 seconds becomes
  /// Task.Delay(2000).
  /// </summary>
  [SerializeField] private float minMigrationProcessSec = 2f;

  /// <summary>
  /// Starts as Done so CloseCurMenuIndex does nothing before DisplayConsentStep derives a real
  /// step.
  /// </summary>
  private ConsentStep                        curConsentStep = ConsentStep.Done;
  /// <summary>
  /// Replaced whole by GetConsentInfo when the fetch succeeds and edited in place by
  /// SetContractIdSigned.
  /// </summary>
  private List<DataTypes.Consent.ConsentData> consentData   = new List<DataTypes.Consent.ConsentData>();
  private GameObject                         settingsMigrationGroup;
  private Button                             settingMigrationButton;
  private bool                               fromSettings;
  /// <summary>
  /// When true, migration failures close the flow quietly instead of showing the failure popup.
  /// </summary>
  private bool                               ignoreMigrateErrors;
  private string                             ignoreMigrationErrorsPlayerPrefKey;

  /// <summary>
  /// Written by GetMigrateStatus and its two callbacks; CheckMigrate loops while it reads
  /// GettingMigrationStatus.
  /// </summary>
  private MigrateStatus migrateUser;

  [field: SerializeField]
  public OverlayAnimations OverlayAnimationsProvider { get; set; }

  /// <summary>
  /// Per-account key; CheckMigrate treats a nonzero value as the user having skipped migration.
  /// </summary>
  private string MigrateDismissalKey {
    get => "SOFTLAUNCHMIGRATE_" + ManagerSingleton<LoginManager>.instance.loginData.UserData.screen_name;
  }

  /// <summary>
  /// Holds a ConsentStep stored as its int value.
  /// </summary>
  private string UserConsentStepKey {
    get => "STARTUP_" + ManagerSingleton<LoginManager>.instance.loginData.UserData.screen_name;
  }

  public void OpenBlur() {
    if (OverlayAnimationsProvider) {
      OverlayAnimationsProvider.AnimateOverlayBlur(true);
    }
  }

  public void CloseBlur() {
    if (OverlayAnimationsProvider) {
      OverlayAnimationsProvider.AnimateOverlayBlur(false);
    }
  }

  /// <summary>
  /// Debug options run first because they set ignoreMigrateErrors; the skip path only stops input
  /// on the canvas and opens or closes no menu.
  /// </summary>
  private IEnumerator Start() {
    InitializeDebugOptions();
    InitializeConsentUI();

    if (IsSkippingConsent()) {
      canvasGroup.blocksRaycasts = false;
      consentDone = true;
      yield break;
    }

    if (consentDone) {
      Close();
      yield break;
    }

    // Started without waiting so the status request overlaps the consent fetch; CheckMigrate later
    // waits for its result.
    StartCoroutine(GetMigrateStatus());
    yield return DisplayConsentStep();
  }

  private IEnumerator DisplayConsentStep() {
     // Falls back to Terms when this screen name has no saved step, as on a first launch.
     var consentStep = (ConsentStep)PlayerPrefs.GetInt(UserConsentStepKey, (int)ConsentStep.Terms);
     switch (consentStep) {
      case ConsentStep.Terms:
      // For these steps the saved value is only a hint and the server's contracts decide; a saved
      // Analytics with privacy unsigned on the server reopens Terms.
      case ConsentStep.Analytics: {
           yield return GetConsentInfo();
           curConsentStep = GetCurConsentStep();

           if (curConsentStep == ConsentStep.Migration) {
              ShowMigrationIfNeeded();
              yield break;
           }
           break;
          }
      // A saved Migration skips the consent fetch and goes straight to the migration check.
      case ConsentStep.Migration: {
            ShowMigrationIfNeeded();
            yield break;
          }
      // Done, or any other saved value, ends the flow without a menu.
      default: {
           curConsentStep = ConsentStep.Done;
           break;
          }
    }

    if (curConsentStep == ConsentStep.Done) {
      canvasGroup.blocksRaycasts = false;
      consentDone = true;
      background.Close();
      Close();
    } else {
      consentMenuMap[curConsentStep].Open();
      canvasGroup.blocksRaycasts = true;
      background.Open();
    }
  }

  private void ShowMigrationIfNeeded() {
    StartCoroutine(CheckMigrate());
  }

  private bool IsSkippingConsent() {
    if (ManagerSingleton<LoginManager>.instance.skip) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Both toggles share one handler that rewrites both contracts; the migration group is
  /// force-closed so it starts hidden.
  /// </summary>
  private void InitializeConsentUI() {
    privacy.onValueChanged.AddListener(ConfirmButton);
    tos.onValueChanged.AddListener(ConfirmButton);
    tosConfirm.interactable = false;

    if (consentMenuMap.TryGetValue(ConsentStep.Migration, out var menuGroup)) {
      menuGroup.Close(true);
    }
  }

  private void InitializeDebugOptions() {
    var envName = GameVersionInfo.instance.activeServerEnv.envName;

    // These environments hide migration errors by default; every other name shows them.
    switch (envName) {
      case "studio-sandbox":
      case "studio-qa":
      case "studio-demo":
      case "devicefarm-studio-client":
      case "devicefarm-studio-int":
      case "devicefarm-studio-ops":
      case "LOCAL":
      case "IDE":
      case "studio-ops":
      case "studio-test":
      case "devicefarm-studio-test":
      case "devicefarm-studio-qa":
      case "studio-perf": {
          ignoreMigrateErrors = true;
          break;
        }

      default: {
          ignoreMigrateErrors = false;
          break;
        }
    }
    ignoreMigrationErrorsPlayerPrefKey = "STARTUP_IGNORE_MIGRATE_ERRORS_" + envName;
    // A saved per-environment value overrides the default: 1 hides errors, any other stored value
    // shows them.
    if (PlayerPrefs.HasKey(ignoreMigrationErrorsPlayerPrefKey))
    {
      ignoreMigrateErrors = (PlayerPrefs.GetInt(ignoreMigrationErrorsPlayerPrefKey) == 1);
    }
  }

  /// <summary>
  /// The bool argument is ignored; both toggles are read, and confirm is enabled only while both
  /// are on.
  /// </summary>
  private void ConfirmButton (bool value) {
    SetContractIdSigned(PRIVACY_POLICY, privacy.isOn);
    SetContractIdSigned(TERMS_OF_USE, tos.isOn);
    tosConfirm.interactable = privacy.isOn && tos.isOn;
  }

  /// <summary>
  /// Reuses the first contract with this id or appends a new one, so repeated calls never add
  /// duplicates.
  /// </summary>
  private void SetContractIdSigned(string contractId, bool signed) {
    //get correct consent contract
    var c = consentData.FirstOrDefault(c => c.contractId.Equals(contractId));
    if (c == null) {
      //create new contract
      c = new DataTypes.Consent.ConsentData();
      c.contractId = contractId;
      consentData.Add(c);
    }

    c.signed = signed;
    // Date comes from the time provider's UTC time-travelled clock, formatted as a short date in
    // the current culture.
    c.signDate = TimeProvider.source.DateTimeProvider.UtcNowTimeTraveled.ToShortDateString();
  }

  /// <summary>
  /// The IsOpen check makes a second call harmless.
  /// </summary>
  private void CloseCurMenuIndex() {
    //close current consent index
    if (curConsentStep != ConsentStep.Done
      && consentMenuMap.TryGetValue(curConsentStep, out var menuGroup)
      && menuGroup.IsOpen) {
      menuGroup.Close();
    }
  }

  /// <summary>
  /// Does nothing when the step has no mapped group; otherwise input is re-enabled so the opened
  /// menu receives clicks.
  /// </summary>
  private void OpenCurMenuIndex() {
    //open next consent
    if (consentMenuMap.TryGetValue(curConsentStep, out var menuGroup)) {
      menuGroup.Open();
      canvasGroup.blocksRaycasts = true;
    }
  }

  /// <summary>
  /// Closes the flow, then asks the main menu's league tower controller to check whether the season
  /// ended.
  /// </summary>
  private void CloseDefault(bool forceClose = false) {
    Close(forceClose);

    //if season ended show misison complete
    ManagerSingleton<RainierManager>.instance._mainMenuController.leagueTowerController.CheckIfSeasonEnded();
  }

  /// <summary>
  /// Mid-flow it closes the current group and records that startup was seen; after the flow it
  /// closes only the analytics group. Every path then disables the migrate button, closes the
  /// background, stops input and sets consentDone.
  /// </summary>
  public void Close(bool force = false) {
    //close current active menu
    SetMigrateButtonInteractable(false);
    if (curConsentStep != ConsentStep.Done) {
      if (consentMenuMap.TryGetValue(curConsentStep, out var menuGroup)) {
        menuGroup.Close(force);

        //User has now seen startup, enable startup on login
        PlayerPrefs.SetInt(string.Format(consent, ManagerSingleton<LoginManager>.instance.loginData.UserData.screen_name), 1);

        //if migration not defined. mark it as done
        if (!IsSoftlaunchDefined()) {
          curConsentStep = ConsentStep.Done;
          SetUserConsentStepPrefs(ConsentStep.Done);
        }
      }
    } else {
      //If close happens once consent flow has been completed just close analytics group
      if (consentMenuMap.TryGetValue(ConsentStep.Analytics, out var analytics)) {
        analytics.Close(force);
      }
    }

    if (background != null) {
      background.Close();
    }

    canvasGroup.blocksRaycasts = false;
    consentDone = true;
  }

  /// <summary>
  /// Returns true, so CheckMigrate honours the dismissal key and SelectNotMigrate shows the decline
  /// confirmation.
  /// </summary>
  private bool IsSoftlaunchDefined()
  {
    return true;
  }

  /// <summary>
  /// Saves Analytics before branching; a failed send in SetConsentInfo later overwrites it with
  /// Terms.
  /// </summary>
  public void AcceptTos() {
    //incremenet stage
    SetUserConsentStepPrefs(ConsentStep.Analytics);

    // Only a consent_age of exactly "over" (ordinal compare) sees the analytics screen; any other
    // value records the partial choice through DenyAnalytics.
    if (ManagerSingleton<LoginManager>.instance.loginData.UserData.consent_age.Equals("over", StringComparison.Ordinal)) {
      //send consent to the server
      StartCoroutine(SetConsentInfo());

      //increment the index
      CloseCurMenuIndex();
      curConsentStep = ConsentStep.Analytics;
      OpenCurMenuIndex();
    } else {
      DenyAnalytics();
    }
  }

  /// <summary>
  /// Marks full analytics unsigned and partial signed; the whole list, terms included, goes out in
  /// one send while CheckMigrate starts without waiting for it.
  /// </summary>
  public void DenyAnalytics() {
    SetContractIdSigned(ANALYTICS_FULL, false);
    SetContractIdSigned(ANALYTICS_PARTIAL, true);

    StartCoroutine(SetConsentInfo());

    StartCoroutine(CheckMigrate());
  }

  /// <summary>
  /// Mirror of DenyAnalytics with full signed and partial unsigned.
  /// </summary>
  public void AcceptAnalyicsAll() {
    SetContractIdSigned(ANALYTICS_FULL, true);
    SetContractIdSigned(ANALYTICS_PARTIAL, false);

    StartCoroutine(SetConsentInfo());

    StartCoroutine(CheckMigrate());
  }

  /// <summary>
  /// fromSettings makes CheckMigrate ignore the dismissal key and makes SelectNotMigrate close
  /// directly; overlays close first.
  /// </summary>
  private void MigrateFromSettings() {
    fromSettings = true;
    ManagerSingleton<OverlayManager>.instance.CloseAllOverlays();
    StartCoroutine(CheckMigrate());
  }

  /// <summary>
  /// Analytics buttons are disabled so a second tap cannot start another check.
  /// </summary>
  private IEnumerator CheckMigrate() {
    acceptAnalytics.interactable = false;
    denyAnalytics.interactable = false;

    if (background) {
      background.Open();
    }
    CloseCurMenuIndex();

    //set consent step to migrate
    curConsentStep = ConsentStep.Migration;
    // Saved before any waiting, so a restart during the wait resumes straight at migration.
    SetUserConsentStepPrefs(ConsentStep.Migration);

    //check to see if user skipped migrate
    if (IsSoftlaunchDefined() && PlayerPrefs.GetInt(MigrateDismissalKey, 0) != 0 && !fromSettings) {
      CloseDefault(true);
      yield break;
    }

    // Polls once per frame until a callback or fault replaces the pending status.
    while (migrateUser == MigrateStatus.GettingMigrationStatus) {
      yield return null;
    }

    // Only NeedMigration opens the migration menu; every other status closes the flow through
    // CloseDefault.
    switch (migrateUser) {
      case MigrateStatus.NeedMigration:
        OpenCurMenuIndex();
        break;
      case MigrateStatus.DontNeedMigration:
        CloseDefault();
        break;
      case MigrateStatus.ErrorGettingMigrationStatus:
        CloseDefault();
        break;
      case MigrateStatus.None:
        CloseDefault();
        break;
    }
  }

  private void SetUserConsentStepPrefs(ConsentStep consentStep) {
    PlayerPrefs.SetInt(UserConsentStepKey, (int)consentStep);
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Sets the pending status before the request so waiters block; a faulted task overrides whatever
  /// a callback wrote with the error status.
  /// </summary>
  private IEnumerator GetMigrateStatus() {
    migrateUser = MigrateStatus.GettingMigrationStatus;
    Platform.Sdk.ResponseHandler<Platform.Sdk.Models.Migration.TCGOMigrationStatusResponse> handler           = HandleMigrationResponse;
    Platform.Sdk.ErrorHandler                                                               errorHandler     = HandleMigrationError;
    Task                                                                                    getMigrationTask = ManagerSingleton<NetworkManager>.instance.client.PlatformClient.GetTCGOMigrationStatusAsync(handler, errorHandler);

    yield return getMigrationTask.AsIEnumerator();

    if (getMigrationTask.IsFaulted) {
      migrateUser = MigrateStatus.ErrorGettingMigrationStatus;
    }
  }

  /// <summary>
  /// Sets references to game objects for migration settings
  /// </summary>
  public void SetMigrationSettings(GameObject pMigrateGroup, Button pMigrateButton) {
    settingsMigrationGroup = pMigrateGroup;
    settingMigrationButton = pMigrateButton;
    StartCoroutine(IE_WaitForStatus());
  }

  /// <summary>
  /// Skips the call when no migrate button is assigned.
  /// </summary>
  public void SetMigrateButtonInteractable(bool isInteractable) {
    if (migrate) {
      migrate.interactable = isInteractable;
    }
  }

  private IEnumerator IE_WaitForStatus() {
    yield return GetMigrateStatus();
    //Check to see if we can show migration from settings menu

    if (settingsMigrationGroup && settingMigrationButton) {
      settingsMigrationGroup.SetActive(migrateUser == MigrateStatus.NeedMigration);
      settingMigrationButton.onClick.AddListener(MigrateFromSettings);
    }
  }

  /// <summary>
  /// Completed and NoMigrationAllowed mean no migration; Possible, Unknown and any other value mean
  /// migration is offered.
  /// </summary>
  private void HandleMigrationResponse(Platform.Sdk.Client sdk, Platform.Sdk.Models.Migration.TCGOMigrationStatusResponse migrationResponse) {
    switch (migrationResponse.status) {
      case Platform.Sdk.Models.Migration.TCGOMigrationStatus.Completed:
      case Platform.Sdk.Models.Migration.TCGOMigrationStatus.NoMigrationAllowed: {
          migrateUser = MigrateStatus.DontNeedMigration;
          break;
        }
      case Platform.Sdk.Models.Migration.TCGOMigrationStatus.Possible:
      case Platform.Sdk.Models.Migration.TCGOMigrationStatus.Unknown: {
          migrateUser = MigrateStatus.NeedMigration;
          break;
        }
      default: {
          migrateUser = MigrateStatus.NeedMigration;
          break;
        }
    }
  }

  private void HandleMigrationError(Platform.Sdk.Client sdk, System.Net.Http.HttpResponseMessage response, Platform.Sdk.Models.ErrorResponse errorResponse) {
    migrateUser = MigrateStatus.ErrorGettingMigrationStatus;
  }

  /// <summary>
  /// Confirm runs SelectMigrate and cancel runs CloseBlur; IsConsentLandscape returns true, so the
  /// landscape popup is shown.
  /// </summary>
  public void SelectMigrationConfirmation() {
    if (IsConsentLandscape()) {
      noMigrationConfirmation.ConfirmDestructiveActionBlur(
        this, SelectMigrate, null, "startup_tcgomigrate_yes_confirm_header", "startup_tcgomigrate_yes_confirm", null, "startup_tcgomigrate_yes", "global_cancel", CloseBlur, null);
      return;
    }

    noMigrationConfirmation.ConfirmDestructiveActionBlur_Portait(
        this, SelectMigrate, null, "startup_tcgomigrate_yes_confirm_header", "startup_tcgomigrate_yes_confirm", null, "startup_tcgomigrate_yes", "global_cancel", CloseBlur, migrationMessageBlockerState, null);
  }

  /// <summary>
  /// The processing group opens before the request so the user sees progress while MigrateUser runs
  /// unawaited.
  /// </summary>
  private void SelectMigrate() {
    CloseCurMenuIndex();
    curConsentStep = ConsentStep.MigrationProcessing;
    OpenCurMenuIndex();
    MigrateUser();
  }

  /// <summary>
  /// async void with nothing awaiting it, so thrown exceptions are caught here; server-reported
  /// errors arrive through OnMigrationError instead.
  /// </summary>
  private async void MigrateUser() {
    try {
      Platform.Sdk.ResponseHandler<Platform.Sdk.Models.Migration.TCGOMigrationResponse> handler            = OnMigrationSuccess;
      Platform.Sdk.ErrorHandler                                                         errorHandler       = OnMigrationError;
      await ClientHandler.instance.PlatformClient.StartTCGOMigrationAsync(false, handler, errorHandler);
    } catch (Exception) {
      ShowMigrateFailedMessage(ignoreMigrateErrors);
    }
  }

  /// <summary>
  /// Runs the inventory processing after success; any exception there shows the failure message.
  /// </summary>
  private async void OnMigrationSuccess(Platform.Sdk.Client sdk, Platform.Sdk.Models.Migration.TCGOMigrationResponse response) {
    LogMigrationSuccess(response);

    try {
      await ProcessMigrationResponse();
    } catch (Exception) {
      ShowMigrateFailedMessage(ignoreMigrateErrors);
    }
  }

  private void OnCloseMigrationDonePopup() {
    CloseDefault();
  }

  /// <summary>
  /// Builds one "id:quantity" line per migrated item or granted currency, e.g. quantity 3 gives
  /// "id:3" then a newline.
  /// </summary>
  private static void LogMigrationSuccess(Platform.Sdk.Models.Migration.TCGOMigrationResponse response) {
    var itemString = String.Empty;
    foreach (var itemMigrated in response.itemsMigrated) {
      itemString += $"{itemMigrated.itemId}:{itemMigrated.quantity}\n";
    }

    var currencyString = String.Empty;
    foreach (var currencyMigrated in response.currencyGranted) {
      currencyString += $"{currencyMigrated.currencyName}:{currencyMigrated.quantity}\n";
    }

    var fullDetails = $"Migration Version:{response.migrationVersion}\n"
                      + $"Items not migrated:{response.itemsNotMigrated}\n"
                      + "Currency Granted\n" + currencyString + "\n"
                      + $"Items Granted Count: {response.itemsMigrated.Count}\n"
                      + "Items Granted\n" + itemString + "\n";
  }

  private void OnMigrationError(Platform.Sdk.Client sdk, System.Net.Http.HttpResponseMessage response, Platform.Sdk.Models.ErrorResponse errorResponse) {

    ShowMigrateFailedMessage(ignoreMigrateErrors);
  }

  /// <summary>
  /// With errors hidden the flow simply closes as if done; otherwise the popup's button and its
  /// close both call ConfirmLogout.
  /// </summary>
  private void ShowMigrateFailedMessage(bool isHidingMigrationErrors = false) {
    if (isHidingMigrationErrors) {
      CloseDefault();
      return;
    }

    var retryDataStruct = new SingleButtonConfirmationData(
        ManagerSingleton<LoginManager>.instance.ConfirmLogout,
        "startup_tcgomigrate_migrationfailed_header",
        "global_retry",
        noMigrationConfirmation.ConfirmStyle,
        "startup_tcgomigrate_migrationfailed_body");

    ShowSingleButtonConfirmation(retryDataStruct);
  }

  /// <summary>
  /// The first bottom slot is hidden and the second visible; the same action is bound to the button
  /// and the popup's close, so dismissing counts as pressing.
  /// </summary>
  private void ShowSingleButtonConfirmation(SingleButtonConfirmationData singleButtonConfirmationData)
  {
    var retryEvent   = new Button.ButtonClickedEvent();
    retryEvent.AddListener(singleButtonConfirmationData.OnCloseEvent);
    var questionSetupData = new ModalPopupSetupData(
        singleButtonConfirmationData.HeaderLocId,
        null,
        new List<BottomButtonSetup> {
            new BottomButtonSetup {
                IsVisible = false
            },
            new BottomButtonSetup {
                IsVisible = true,
                LabelLocID = singleButtonConfirmationData.ButtonLocId,
                OnClick = retryEvent,
                StyleOverride = singleButtonConfirmationData.ButtonStyle
            }
        },
        new AuxiliaryButtonSetup {
            IsVisible = false
        },
        ModalElementContainer.BlockerState.CLOSE,
        CommonPopupSettings.PopupWidth,
        Vector2.zero,
        ModalPopupSetupData.PositionMode.ANCHORED_POS,
        singleButtonConfirmationData.OnCloseEvent);

    var modalDrawerOptionSetupDatas = new List<ModalDrawerOption.ModalOptionSetupData> {
        new SimpleMessageModalOption.SimpleMessageSetupData(singleButtonConfirmationData.BodyLocId, SimpleMessageModalOption.SimpleMessageSetupData.MessageValueType.LocId)
    };

    noMigrationConfirmation.SetupModalDrawer(questionSetupData, modalDrawerOptionSetupDatas);
  }

  /// <summary>
  /// Closing the success popup ends the flow through CloseDefault.
  /// </summary>
  private void ShowMigrateSuccessMessage() {
    var singleButtonConfirmationStruct = new SingleButtonConfirmationData(
      OnCloseMigrationDonePopup,
      "startup_tcgomigrate_migrationcomplete_header",
      "global_continue",
      noMigrationConfirmation.ConfirmStyle,
      "startup_tcgomigrate_migrationcomplete_body");

    ShowSingleButtonConfirmation(singleButtonConfirmationStruct);
  }

  /// <summary>
  /// Dusts items tagged MIGRATION, refreshes currency, updates inventory, restarts the settings
  /// status check, waits the minimum time, refreshes again, then shows success; any exception
  /// reaches OnMigrationSuccess.
  /// </summary>
  private async Task ProcessMigrationResponse() {
    // The empty callbacks mean errors reported through them are not acted on here.
    await RainierClientSDK.Inventory.InventoryService.DustAllItemsAsync(
      SharedLogicUtils.source.DataTypes.Analytics.ActionGroupType.MIGRATION,
      response => { });

    await RainierClientSDK.source.Commerce.Commerce.GetCurrencyAsync(errorResponse => { });

    await ManagerSingleton<PlayerInventoryManager>.instance.UpdateInventoryAfterMigration();
    StartCoroutine(IE_WaitForStatus());
    await Task.Delay((int)(minMigrationProcessSec * 1000));
    await ManagerSingleton<PlayerInventoryManager>.instance.UpdateInventoryAfterMigration();

    ShowMigrateSuccessMessage();
  }

  /// <summary>
  /// From settings it closes directly; at startup it asks for confirmation and passes the dismissal
  /// key to the popup.
  /// </summary>
  public void SelectNotMigrate() {
    if (IsSoftlaunchDefined()) {
      if(!fromSettings)
      {
        IsConsentLandscape();
        if (IsConsentLandscape()) {
          noMigrationConfirmation.ConfirmDestructiveActionBlur(
          this, OnConfirmNotMigrate, null, "startup_tcgomigrate_no_confirm_header", "startup_tcgomigrate_no_confirm", null, "startup_tcgomigrate_no", "global_cancel", CloseBlur, MigrateDismissalKey);
        } else {
          noMigrationConfirmation.ConfirmDestructiveActionBlur_Portait(
                this, OnConfirmNotMigrate, null, "startup_tcgomigrate_no_confirm_header", "startup_tcgomigrate_no_confirm", null, "startup_tcgomigrate_no", "global_cancel", CloseBlur, migrationMessageBlockerState, MigrateDismissalKey);
        }
      } else {
        CloseDefault(false);
      }
    } else {
      simpleMessage.OpenNewMessage("startup_tcgomigrate_yes", "startup_tcgomigrate_youmustmigrate", null, "global_logout", ManagerSingleton<LoginManager>.instance.ConfirmLogout, simpleMessage.Close, true);
    }
  }

  private bool IsConsentLandscape() {
    return true;
  }

  private void OnConfirmNotMigrate() {
    CloseDefault(false);
  }

  /// <summary>
  /// A missing STARTUP_DEBUG counts as -1, so -1 or 1 offers disabling and any other value offers
  /// enabling.
  /// </summary>
  private void Debug_TurnOffStartup() {
    var debugState = -1;
    if (PlayerPrefs.HasKey("STARTUP_DEBUG")) {
      debugState = PlayerPrefs.GetInt("STARTUP_DEBUG");
    }

    if (Mathf.Abs(debugState) == 1) {
      simpleMessage.OpenNewMessage("STARTUP DISABLE", "If you disable Startup flow, you can turn it back on in the debug overlay menu.", "DISABLE STARTUP", ConfirmStartupOff);
    } else {
      simpleMessage.OpenNewMessage("STARTUP ENABLE", "If you enable Startup flow, you can turn it back off in the debug overlay menu.", "ENABLE STARTUP", ConfirmStartupOff);
    }
  }

  /// <summary>
  /// Missing becomes 0, 1 becomes 0, any other value becomes 1; the first confirm stores 0 and the
  /// next stores 1.
  /// </summary>
  private void ConfirmStartupOff() {
    if (!PlayerPrefs.HasKey("STARTUP_DEBUG")) {
      PlayerPrefs.SetInt("STARTUP_DEBUG", 0);
    } else {
      int debugState = PlayerPrefs.GetInt("STARTUP_DEBUG");
      PlayerPrefs.SetInt("STARTUP_DEBUG", debugState == 1 ? 0 : 1);
    }

    PlayerPrefs.Save();
    Close();
  }

  private void Debug_ResetConsentFlow() {
    simpleMessage.OpenNewMessage ("RESET CONSENT FLOW", "If you reset consent flow, you will be logged out. You may need to restart app. Startup will be enabled", "RESET CONSENT", () => ConfirmResetConsentFlow());
  }

  /// <summary>
  /// Every contract is marked unsigned with a fixed date and sent, then the saved step,
  /// seen-startup flag and dismissal key are deleted before logging out.
  /// </summary>
  private void ConfirmResetConsentFlow() {
    foreach (var c in consentData) {
      c.signed = false;
      c.signDate = "1/1/1970";
    }
    StartCoroutine(SetConsentInfo());

    PlayerPrefs.DeleteKey("LANGUAGE_TAG");
    PlayerPrefs.DeleteKey("STARTUP_DEBUG");
    PlayerPrefs.DeleteKey(ManagerSingleton<LoginManager>.instance.loginData.UserData.screen_name);
    PlayerPrefs.DeleteKey(UserConsentStepKey);
    PlayerPrefs.DeleteKey(String.Format(consent, ManagerSingleton<LoginManager>.instance.loginData.UserData.screen_name));
    PlayerPrefs.DeleteKey(MigrateDismissalKey);
    ManagerSingleton<LoginManager>.instance.LogOut();
  }

  /// <summary>
  /// Left empty; callers read task state instead of this callback.
  /// </summary>
  private void Error(SharedLogicUtils.DataTypes.ErrorResponse errorResponse) {

  }

  /// <summary>
  /// On a faulted fetch the previous consentData is kept.
  /// </summary>
  private IEnumerator GetConsentInfo() {
    var getCurrentConsent = RainierClientSDK.source.Consent.Consent.GetConsentAsync(Error);
    yield return getCurrentConsent.AsIEnumerator();
    if (!getCurrentConsent.IsFaulted) {
      consentData = getCurrentConsent.Result;
    }

    var consentString = string.Empty;
    foreach (var c in consentData) {
      consentString += $"{c.contractId}: {c.signed} {c.signDate}" + " \n";
    }
  }

  /// <summary>
  /// Terms unless privacy and terms both exist and are signed; Migration if both analytics records
  /// also exist and one is signed; otherwise Analytics. With only analytics_full present and
  /// signed, the result is Analytics.
  /// </summary>
  private ConsentStep GetCurConsentStep() {
    var privacyConsent   = consentData.FirstOrDefault(c => c.contractId.Equals(PRIVACY_POLICY));
    var termsConsent     = consentData.FirstOrDefault(c => c.contractId.Equals(TERMS_OF_USE));
    var analyticsFull    = consentData.FirstOrDefault(c => c.contractId.Equals(ANALYTICS_FULL));
    var analyticsPartial = consentData.FirstOrDefault(c => c.contractId.Equals(ANALYTICS_PARTIAL));

    if (privacyConsent != null && termsConsent != null) {
      if (privacyConsent.signed && termsConsent.signed && analyticsFull is not null && analyticsPartial is not null) {
        if (analyticsFull.signed || analyticsPartial.signed) {
          return ConsentStep.Migration;
        }
      }
      if (privacyConsent.signed && termsConsent.signed) {
        return ConsentStep.Analytics;
      }
    }
    return ConsentStep.Terms;
  }

  private IEnumerator SetConsentInfo() {
    // Sends the whole list, including the terms contracts, in one call.
    var setCurrentConsent = RainierClientSDK.source.Consent.Consent.SetConsentAsync(consentData, Error);
    yield return setCurrentConsent.AsIEnumerator();
    // A failed send stores the Terms step, so the next start derives the step from the server's
    // contracts and asks again for what it lacks.
    if (!setCurrentConsent.IsCompletedSuccessfully || !setCurrentConsent.Result) {
      SetUserConsentStepPrefs(ConsentStep.Terms);
    }
  }

  /// <summary>
  /// Inspector-editable map from step to menu group; GetUniqueKey returns the next step value, e.g.
  /// Terms (0) gives Analytics (1), and values past MigrationProcessing are no named member.
  /// </summary>
  [Serializable]
  private class ConsentStep2MenuGroupMap : ReorderableDictionary<ConsentStep, MenuGroup, ConsentStep2MenuGroupMap.Kvp> {
    public override ConsentStep GetUniqueKey(ConsentStep duplicateKey) {
      return (ConsentStep)((int)duplicateKey + 1);
    }
    [Serializable]
    public class Kvp : ReorderableDictionary<ConsentStep, MenuGroup, ConsentStep2MenuGroupMap.Kvp>.BKvp {
    }
  }

  /// <summary>
  /// Stored as ints in PlayerPrefs, so changing these values changes the meaning of steps already
  /// saved on devices.
  /// </summary>
  private enum ConsentStep {
    Done = -1,
    Terms,
    Analytics,
    Migration,
    MigrationProcessing
  }

  /// <summary>
  /// None is the default before any request; CheckMigrate closes the flow for it.
  /// </summary>
  private enum MigrateStatus
  {
    None,
    GettingMigrationStatus,
    NeedMigration,
    DontNeedMigration,
    ErrorGettingMigrationStatus
  }

  /// <summary>
  /// Parameters for a one-button popup, set once in the constructor.
  /// </summary>
  private class SingleButtonConfirmationData {
    public SingleButtonConfirmationData(
        UnityEngine.Events.UnityAction onCloseEvent,
        string headerLocId,
        string buttonLocId,
        DynamicButtonStyleSave buttonStyle,
        string bodyLocId) {
      OnCloseEvent = onCloseEvent;
      HeaderLocId = headerLocId;
      ButtonLocId = buttonLocId;
      ButtonStyle = buttonStyle;
      BodyLocId = bodyLocId;
    }
    public UnityEngine.Events.UnityAction OnCloseEvent { get; private set; }
    public string HeaderLocId { get; private set; }
    public string ButtonLocId { get; private set; }
    public DynamicButtonStyleSave ButtonStyle { get; private set; }
    public string BodyLocId { get; private set; }
  }
}
