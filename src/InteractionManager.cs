using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ToolBox.Pools;
using LANNOLIX.Coroutines;
using LANNOLIX.Logic;
using LANNOLIX.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class InteractionManager : ManagerSingleton<InteractionManager>
{
    #region Enums

    public enum ClickType
    {
        None,
        LeftClick,
        RightClick
    };

    /// <summary>
    /// Container for additional info of the Interactable class, to differentiate between objects being hovered over versus other objects
    /// </summary>
    private class Interaction
    {
        public bool interactedThisFrame { get; private set; }
        public bool pointerOverObject;
        public IInteractable interactable;
        public Vector2 lastTouchPosScreen;

        public void SetInteractedWith(bool interacted)
        {
            interactedThisFrame = interacted;
        }

        public Interaction(IInteractable interactable, bool interactedThisFrame, bool pointerOverObject)
        {
            SetInteractedWith(interactedThisFrame);
            this.interactable = interactable;
            this.pointerOverObject = pointerOverObject;
        }

        public void Recycle(IInteractable interactable, bool interactedThisFrame, bool pointerOverObject)
        {
            SetInteractedWith(interactedThisFrame);
            this.interactable = interactable;
            this.pointerOverObject = pointerOverObject;
            // Resetting to zero makes the first move after a recycle count as a drag unless the
            // pointer sits within 1 pixel of the origin.
            lastTouchPosScreen.x = lastTouchPosScreen.y = 0f;
        }

        public override string ToString()
        {
            if (interactable is MonoBehaviour interactableMonoBehaviour)
            {
                return interactableMonoBehaviour.name;
            }
            else
            {
                return "Non-GameObject interactable";
            }
        }
    };

    #endregion

    #region Variables
    [SerializeField] private float maxRaycastDistance;

    // minimum distance a finger must move from the touch position to register as a drag
    private const int minDragThreshold = 1;
    /// <summary>
    /// Only hitTargets is limited in practice: at most one UI result and one physics result per
    /// frame.
    /// </summary>
    private const int raycastCount = 10;

    public bool invertMask;

    [Header("Variables")]
    private readonly List<RaycastResult> hitTargets = new List<RaycastResult>();
    private readonly List<GameObject> hitGameObjects = new List<GameObject>();

    [Header("References")]
    public Camera targetCamera;

    public float MaxRaycastDistance
    {
        get { return maxRaycastDistance; }
    }

    private Interaction currentInteraction;
    private Interaction inactiveInteraction;

    private ClickType currentClickType;

    private bool lostFocus;

    private PointerEventData _localPointerEventData;

    private RaycastHit _hitInteractableInfo;

    private RaycastResult _localRaycastResult;

    private LayerMask _cardRaycastMask;

    private Ray _localRay;

    private IPointerEventDataProvider _pointerEventDataProvider;

    [SerializeField]
    private string currInteractionName;

    private float physicsTimer;

    #endregion

    public void ClearCurrentInteraction()
    {
        currentInteraction = null;
    }

    public void Disable()
    {
        enabled = false;
    }

    private void Start()
    {
        // Only colliders on these three layers are physics-raycast; any other layer is invisible
        // to card interaction.
        _cardRaycastMask = LayerMask.GetMask("CardUI", "CardTable", "CardHand");
        _localPointerEventData = new PointerEventData(EventSystem.current);
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
        
        //Haven't been loaded onto match scene. Will get loaded later when match scene is loaded
        if (!SceneManager.GetActiveScene().name.Contains("Match"))
        {
            // Input outside a match is ignored until OnActiveSceneChanged enables the component
            // again.
            enabled = false;
        }
    }

    private bool IsCurrentInputModuleAvailable => EventSystem.current && EventSystem.current.currentInputModule;

    private void OnActiveSceneChanged(Scene fromScene, Scene toScene)
    {
        // Unity null check: the static event can fire after this object has been destroyed,
        // because the handler is never unsubscribed.
        if (!this)
        {
            return;
        }

        if (toScene.name.Contains("Match"))
        {
            enabled = true;
            // Started on AnywhereCoroutine so it is not tied to this component's lifetime.
            AnywhereCoroutine.Instance.StartCoroutine(AssignExposedInputModuleWhenReady());
        }
        else
        {
            Disable();
            _pointerEventDataProvider = null;
        }
    }

    private IEnumerator AssignExposedInputModuleWhenReady()
    {
        // Polls once per frame until an EventSystem with an active input module exists in the new
        // scene.
        while (!IsCurrentInputModuleAvailable)
        {
            yield return null;
        }

        AssignInputModule();
    }

    private void AssignInputModule()
    {
        if (EventSystem.current.currentInputModule is IPointerEventDataProvider exposedInputModule)
        {
            _pointerEventDataProvider = exposedInputModule;
        }
        else
        {
            _pointerEventDataProvider = null;
            // Reuses a provider component already on the EventSystem; ExposedInputModule is added
            // only when none exists.
            if (!EventSystem.current.gameObject.TryGetComponent(out _pointerEventDataProvider))
            {
                _pointerEventDataProvider = EventSystem.current.gameObject.AddComponent<ExposedInputModule>();
            }

            if (_pointerEventDataProvider is BaseInputModule baseInputModule)
            {
                // A module added at runtime is not active until ActivateModule is called, so its
                // pointer data would stay empty otherwise.
                baseInputModule.ActivateModule();
            }
        }
    }

    private void Update()
    {
        // When Physics.autoSimulation=false we Simulate in an asynchronous syncing loop, that attempts to sync our physics
        // world with our discrete-tick physics simulations, with the same number of simulations per second that unity
        // would have done if we left it on default auto simulation mode.
        if (!Physics.autoSimulation)
        {
            // Runs before the raycasts, so colliders are at their newly simulated positions when
            // picked this frame.
            UpdatePhysicsOnFixedTimeSync();
        }
        DoRaycastLogic();
    }

    private void UpdatePhysicsOnFixedTimeSync()
    {
        physicsTimer += Time.deltaTime;
        // Fixed-step catch-up: with 0.02 s steps, a 0.05 s frame runs 2 simulations and carries
        // 0.01 s to the next frame.
        while (physicsTimer >= Time.fixedDeltaTime)
        {
            physicsTimer -= Time.fixedDeltaTime;
            Physics.Simulate(Time.fixedDeltaTime);
        }
    }
    
    //Performs common raycasting logic not covering tooltips for hovering.
    private void DoRaycastLogic()
    {
        Vector3 touchPosScreen;

        GetInteractionStateInfo(out touchPosScreen, out var isFirstLeftClick, out var releasedLeftClick, out var isLeftMouseDown, out var isFirstRightClick, out var releasedRightClick, out var isRightMouseDown);
        // Skip raycasting while a held left click already has an interaction, unless a new click began this frame.
        bool shouldDoRaycast = (!isLeftMouseDown || currentInteraction == null) || isFirstLeftClick || isFirstRightClick;
        
        hitTargets.Clear();
        hitGameObjects.Clear();
        
        if (shouldDoRaycast) 
        {
            // Do UI raytrace first
            _localPointerEventData.position = touchPosScreen;
            PointerEventData hitUITarget = null;

            //If our pointer provider was never initialized since it can be assigned outside of scenes, we get the current one from EventSystem.
            if (_pointerEventDataProvider == null)
            {
                // Read lazily, because outside match scenes the provider is cleared and not
                // reassigned.
                _pointerEventDataProvider = EventSystem.current?.currentInputModule is IPointerEventDataProvider pointerEventDataProvider ? pointerEventDataProvider : null;
            }
            //We could not have it for various reasons, for example because EventSystem might not have been initialized yet.
            if(_pointerEventDataProvider != null && IsInputOverUIElement(out var foundInputID))
            {
                hitUITarget = _pointerEventDataProvider.LastPointerEventData(foundInputID);
                if (hitUITarget != null)
                {
                    hitTargets.Add(hitUITarget.pointerCurrentRaycast);
                }
                else
                {
                    Debug.LogWarning($"Last Pointer Event Data for inputID {foundInputID} is null, which shouldn't be possible if IsInputOverUIElement returned true and returned the same ID.");
                }
            }

            if (targetCamera)
            {
                _localRay = GetTouchRay(touchPosScreen);
                // Note to the future: Go to Edit -> Project Settings -> Physics and untick Queries Hit Triggers to prevent
                // raycast events for triggers! (This can be useful for actual triggers but we're using triggers for zones and we don't need that)
                bool hitSomething = Physics.Raycast(_localRay, out _hitInteractableInfo, maxRaycastDistance, _cardRaycastMask);
                if (hitSomething)
                {
                    // The physics hit replaces the UI hit only when it is at the same distance or
                    // nearer; on a tie the card wins.
                    if (hitUITarget == null || hitUITarget.pointerCurrentRaycast.distance >= _hitInteractableInfo.distance)
                    {
                        // hitTargets keeps either the UI result or the physics result, never both,
                        // so ProcessHits sees at most one candidate.
                        hitTargets.Clear();
                        _localRaycastResult.worldPosition = _hitInteractableInfo.point;
                        _localRaycastResult.screenPosition = touchPosScreen;

                        CardInteractionRouter cardInteractionRouter = _hitInteractableInfo.collider.GetComponent<CardInteractionRouter>();

                        _localRaycastResult.gameObject = cardInteractionRouter ? 
                            cardInteractionRouter.Interactable.gameObject : _hitInteractableInfo.collider.gameObject;
                        
                        if (!hitGameObjects.Contains(_localRaycastResult.gameObject))
                        {
                            hitTargets.Add(_localRaycastResult);
                            hitGameObjects.Add(_localRaycastResult.gameObject);
                        }

                    }
                }
            }

            ProcessHits(isFirstLeftClick, isLeftMouseDown, releasedLeftClick, isFirstRightClick, isRightMouseDown, releasedRightClick);
            ProcessMisses(isLeftMouseDown, releasedLeftClick, isRightMouseDown, releasedRightClick);
        }
        else if(releasedLeftClick || currentInteraction != null)
        {
            //Handle case where user lifts click slightly off the interactable that would normally open a new window
            ProcessHits(isFirstLeftClick, isLeftMouseDown, releasedLeftClick, isFirstRightClick, isRightMouseDown, releasedRightClick);
            ProcessMisses(isLeftMouseDown, releasedLeftClick, isRightMouseDown, releasedRightClick);
            
        }
    }
    
    /// <returns>True if input over UI element with particular ID found from pointer-exposed EventSystem, otherwise false. Pointer input on touch if any, or pointer.</returns>
    private bool IsInputOverUIElement(out int foundInputID)
    {
        if (Input.touchCount > 0)
        {
            Touch currentTouch = Input.GetTouch(0);
            int fingerId = currentTouch.fingerId;
            // Touch pointers are checked by fingerId; if that fails, the default mouse pointer
            // check below is used and the ID is -1.
            if (EventSystem.current.IsPointerOverGameObject(fingerId))
            {
                foundInputID = fingerId;
                return true;
            }
        }

        foundInputID = PointerInputModule.kMouseLeftId;
        // With foundInputID -1 the provider is asked for the mouse pointer's data.
        return EventSystem.current.IsPointerOverGameObject();
    }

    private void GetInteractionStateInfo(out Vector3 touchPosScreen, out bool isFirstLeftClick, out bool releasedLeftClick, out bool isLeftMouseDown, out bool isFirstRightClick, out bool releasedRightClick, out bool isRightMouseDown)
    {
        // check for user input
        touchPosScreen = InputManager.ClickPosition();
        isFirstLeftClick = InputManager.IsClickBegin();
        releasedLeftClick = InputManager.IsClickUp();
        isFirstRightClick = InputManager.IsRightClickBegin();
        releasedRightClick = InputManager.IsRightClickUp();
        // Down includes the first frame, so a press always counts as held on the frame it begins.
        isLeftMouseDown = isFirstLeftClick || InputManager.IsClickHeld();
        isRightMouseDown = isFirstRightClick || InputManager.IsRightClickHeld();

        // set click type if a new one was done
        if (currentClickType == ClickType.None)
        {
            // Left wins when both buttons go down in the same frame.
            if (isFirstLeftClick)
            {
                currentClickType = ClickType.LeftClick;
            }
            else if (isFirstRightClick)
            {
                currentClickType = ClickType.RightClick;
            }
        }
        else if (lostFocus)
        {
            //If focus was lost during a click, report the current button as released once
            if (currentClickType == ClickType.LeftClick)
            {
                isFirstRightClick = false;
                releasedRightClick = false;
                isRightMouseDown = false;
                releasedLeftClick = true;
                isFirstLeftClick = false;
                isLeftMouseDown = false;
            }
            else if (currentClickType == ClickType.RightClick)
            {
                releasedRightClick = true;
                isFirstRightClick = false;
                isRightMouseDown = false;
                releasedLeftClick = false;
                isFirstLeftClick = false;
                isLeftMouseDown = false;
            }
            
            lostFocus = false;
        }

        // clear input of any click type that is not the current one
        if (currentClickType != ClickType.LeftClick)
        {
            isFirstLeftClick = false;
            isLeftMouseDown = false;
            releasedLeftClick = false;
        }
        if (currentClickType != ClickType.RightClick)
        {
            isFirstRightClick = false;
            isRightMouseDown = false;
            releasedRightClick = false;
        }
        // Goes back to None on the frame the tracked button is released; the release flag stays
        // set for this frame.
        if (currentClickType != ClickType.None && !(isLeftMouseDown || isRightMouseDown))
        {
            currentClickType = ClickType.None;
        }
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        //As long as a click was being done, set the flags so the escaped click policy will be activated
        if (!hasFocus)
        {
            // Set only when a press was in progress; the flag is consumed on the next frame that
            // has an active click type.
            if (currentInteraction != null)
            {
                //Set the flag to say mouse was lost and the game needs to adjust
                lostFocus = true;
            }
        }
    }

    /// <summary>
    /// Sets the interaction state of the interactable.
    /// </summary>
    private void MarkAllInteractablesAsUnprocessed()
    {
        if (currentInteraction != null)
        {
            currentInteraction.SetInteractedWith(false);
        }
    }

    /// <summary>
    /// Logs the hit targets in ConsoleProDebug, a console log asset
    /// </summary>
    [System.Diagnostics.Conditional("ENABLE_DEBUG")]
    private void LogHitTargets()
    {
        int i = 0;
        foreach (RaycastResult candidateResult in hitTargets)
        {
            if (candidateResult.gameObject != null)
            {
                IInteractable candidateInteractable = candidateResult.gameObject.GetComponent<IInteractable>();
                if (candidateInteractable != null && candidateInteractable.canInteract)
                {
                    ConsoleProDebug.Watch(string.Format("hit{0}", i), candidateResult.gameObject.name);
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Handles the interactables hit this frame: updates the current interaction and sends it
    /// enter, down, up and drag events according to the click state.
    /// </summary>
    private void ProcessHits(bool isFirstLeftClick, bool isLeftMouseDown, bool releasedLeftClick, bool isFirstRightClick, bool isRightMouseDown, bool releasedRightClick)
    {
        // prepare for iteration
        MarkAllInteractablesAsUnprocessed();
        
        // iterate over objects hit this frame
        int interactableHitCount = 0;
        RaycastResult cur;
        int i = 0;
        
        for (; i < hitTargets.Count; i++)
        {
            // handle current hit being null
            cur = hitTargets[i];
            if (!cur.gameObject)
                continue;

            // handle missing nodes
            IInteractable interactable = cur.gameObject.GetComponent<IInteractable>();

            if (interactable != null)
            {
                if (interactable.canInteract)
                {
                    interactableHitCount++;

                    //If we are CURRENTLY holding onto an interactable object and the current hit is on one of the interactable objects
                    if (currentInteraction != null && currentInteraction.interactable == interactable)
                    {
                        currentInteraction.SetInteractedWith(true);

                        float screenPosDist = Vector2.Distance(currentInteraction.lastTouchPosScreen, cur.screenPosition);
                        // Moves of 1 pixel or less do not update the stored position, so tiny
                        // jitter never produces OnDrag.
                        if (screenPosDist > minDragThreshold)
                        {
                            currentInteraction.lastTouchPosScreen = cur.screenPosition;
                        }

                        if (isFirstLeftClick) currentInteraction.interactable.OnDown(new TouchInfo(cur.screenPosition, this, false));
                        if (isFirstRightClick) currentInteraction.interactable.OnDown(new TouchInfo(cur.screenPosition, this, true));
                        // False once ProcessMisses saw the pointer leave, so coming back sends
                        // OnEnter again.
                        if(!currentInteraction.pointerOverObject)
                        {
                            currentInteraction.lastTouchPosScreen = cur.screenPosition;
                            currentInteraction.pointerOverObject = true;
                            currentInteraction.interactable.OnEnter(new TouchInfo(cur.screenPosition, this, false));
                        }
                        if (releasedLeftClick) currentInteraction.interactable.OnUp(new TouchInfo(cur.screenPosition, this, false));
                        else if(isLeftMouseDown && screenPosDist > minDragThreshold)
                            currentInteraction.interactable.OnDrag(new TouchInfo(cur.screenPosition, this, false));

                        if (releasedRightClick) currentInteraction.interactable.OnUp(new TouchInfo(cur.screenPosition, this, true));
                        else if(isRightMouseDown && screenPosDist > minDragThreshold)
                            currentInteraction.interactable.OnDrag(new TouchInfo(cur.screenPosition, this, true));

                        // Only the first interactable hit is handled; the first target has
                        // priority.
                        break;
                    }
                    //If we are currently NOT holding on to an interactable as well as left or right clicking
                    //OR if we are currently not holding onto an interactable object.
                    //Set the current interaction as either touch. 
                    else if (!(isLeftMouseDown || isRightMouseDown) || currentInteraction == null)
                    {
                        if (currentInteraction != null)
                        {
                            // The previous target gets exit and its pending release before the new
                            // one receives enter.
                            currentInteraction.interactable.OnExit(new TouchInfo(InputManager.ClickPosition(), this, false));
                            if (releasedLeftClick) currentInteraction.interactable.OnUp(new TouchInfo(InputManager.ClickPosition(), this, false));
                            if (releasedRightClick) currentInteraction.interactable.OnUp(new TouchInfo(InputManager.ClickPosition(), this, true));
                        }

                        currentInteraction = new Interaction(interactable, true, true);
                        currentInteraction.lastTouchPosScreen = cur.screenPosition;

                        currentInteraction.interactable.OnEnter(new TouchInfo(cur.screenPosition, this, false));
                        // Only call OnDown when we're actually first entering a newly interacted object on THIS frame
                        if (isFirstLeftClick)
                        {
                            currentInteraction.interactable.OnDown(new TouchInfo(cur.screenPosition, this, false));
                        }

                        if(isFirstRightClick)
                        {
                            currentInteraction.interactable.OnDown(new TouchInfo(cur.screenPosition, this, true));
                        }

                        break;
                    }
                }
            }
        }

        //Nothing interactable was hit while holding a click: keep dragging the current interaction
        if (interactableHitCount == 0 && currentInteraction != null && (isLeftMouseDown || isRightMouseDown))
        {
            currentInteraction.SetInteractedWith(true);
            Vector3 touchPosScreen = InputManager.ClickPosition();
            float screenPosDist = Vector2.Distance(currentInteraction.lastTouchPosScreen, touchPosScreen);
            if (screenPosDist > minDragThreshold)
            {
                currentInteraction.lastTouchPosScreen = touchPosScreen;
                // The right-button flag wins here; during a left drag isRightMouseDown is always
                // false because of the click-type filter.
                currentInteraction.interactable.OnDrag(new TouchInfo(touchPosScreen, this, isRightMouseDown));
            }
        }
    }

    /// <summary>
    /// When the current interaction was not hit this frame, sends it exit, drag or up events
    /// and clears it once no mouse button is held anymore.
    /// </summary>
    private void ProcessMisses(bool isLeftMouseDown, bool releasedLeftClick, bool isRightMouseDown, bool releasedRightClick)
    {
        // if we're off to the void, we just stay there.
        if (currentInteraction == null || currentInteraction.interactedThisFrame)
            return;
        
        //Only used in the last frame before set to null
        bool toNull = false;
        
        // OnExit is sent on every missed frame, not only the first one.
        currentInteraction.interactable.OnExit(new TouchInfo(InputManager.ClickPosition(), this, false));
        currentInteraction.pointerOverObject = false;

        if (!isLeftMouseDown && !isRightMouseDown)
        {
            toNull = true;
        }

        if (isLeftMouseDown)
        {
            currentInteraction.interactable.OnDrag(new TouchInfo(InputManager.ClickPosition(), this, false));
        }
        else if(releasedLeftClick)
        {
            //Don't need to drag, but the code for OnUp should be exclusive to OnDrag.
            currentInteraction.interactable.OnUp(new TouchInfo(InputManager.ClickPosition(), this, false));
        }

        if (isRightMouseDown)
        {
            currentInteraction.interactable.OnDrag(new TouchInfo(InputManager.ClickPosition(), this, true));
        }
        else if (releasedRightClick)
        {
            currentInteraction.interactable.OnUp(new TouchInfo(InputManager.ClickPosition(), this, true));
        }

        // Cleared only after the up events, so handlers still receive the release before the
        // interaction is dropped.
        if (toNull)
        {
            currentInteraction = null;
        }

    }

    #region Helper Functions

    private Ray GetTouchRay(Vector3 touchPosScreen)
    {
        return targetCamera.ScreenPointToRay(touchPosScreen);
    }

    #endregion
}
