/*
 * Turns touch, mouse, keyboard and gamepad input into two per-frame signals and a set of game
 * commands. Each Update sets keyDown when a new press starts, using per-source latches so a held
 * stick or d-pad counts once. It then rebuilds btnName from scratch: the UI object under the first
 * touch, else under a held left mouse button, else a direction name from keys or analog input.
 * With a keyboard present and nothing hit, escape, start and Ctrl-key or face-button combinations
 * are sent as command names to the game component on the Main Camera.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.EnhancedTouch;
using Touch = UnityEngine.InputSystem.EnhancedTouch.Touch;
using TouchPhase = UnityEngine.InputSystem.TouchPhase;

public class buttonPress : MonoBehaviour
{
    /// <summary>
    /// The raycaster and event system are taken from this same GameObject in Start, so both
    /// components must sit beside this script or the raycasts in Update fail.
    /// </summary>
    GraphicRaycaster m_Raycaster;
    PointerEventData m_PointerEventData;
    EventSystem m_EventSystem;

    /// <summary>
    /// Holds a UI object name or one of "upBtn", "downBtn", "leftBtn", "rightBtn"; it is cleared to
    /// "" at the start of every Update.
    /// </summary>
    public string btnName;
    /// <summary>
    /// Latched: Update only ever sets it to true, so a reader sees it stay true until something
    /// outside this class resets it.
    /// </summary>
    public bool keyDown;
    /// <summary>
    /// One latch per analog source (d-pad, left stick, right stick); while set, that source cannot
    /// raise keyDown again until all four of its directions drop below 0.2.
    /// </summary>
    bool keyJoyD;
    bool keyJoyL;
    bool keyJoyR;
    game mainGame;

    void Start()
    {
        m_Raycaster = GetComponent<GraphicRaycaster>();                
        m_EventSystem = GetComponent<EventSystem>();
        m_PointerEventData = new PointerEventData(m_EventSystem);

        btnName = "";
        keyDown = false;
        keyJoyD = false;
        keyJoyL = false;
        keyJoyR = false;
        // Requires an object named exactly "Main Camera" carrying a game component.
        mainGame = GameObject.Find("Main Camera").GetComponent<game>();
        // Touch.activeTouches reports nothing unless enhanced touch support is enabled.
        EnhancedTouchSupport.Enable();
    }


    void Update()
    {
        // Defaults of 0 mean that with no gamepad every threshold test fails and all three latches
        // are released each frame.
        float dpadUp = 0F;
        float dpadDown = 0F;
        float dpadLeft = 0F;
        float dpadRight = 0F;
        float leftStickUp = 0F;
        float leftStickDown = 0F;
        float leftStickLeft = 0F;
        float leftStickRight = 0F;
        float rightStickUp = 0F;
        float rightStickDown = 0F;
        float rightStickLeft = 0F;
        float rightStickRight = 0F;

        bool keyEscPressed = false;
        bool keyRPressed = false;
        bool keyPPressed = false;
        bool keyNPressed = false;
        bool keyMPressed = false;

        //Controller
        if (Gamepad.current != null){
            // Raw values skip the stick deadzone processing, which is why a fixed 0.2 threshold is
            // applied below.
            leftStickUp = Gamepad.current.leftStick.up.ReadUnprocessedValue();
            leftStickDown = Gamepad.current.leftStick.down.ReadUnprocessedValue();
            leftStickLeft = Gamepad.current.leftStick.left.ReadUnprocessedValue();
            leftStickRight = Gamepad.current.leftStick.right.ReadUnprocessedValue();

            rightStickUp = Gamepad.current.rightStick.up.ReadUnprocessedValue();
            rightStickDown = Gamepad.current.rightStick.down.ReadUnprocessedValue();
            rightStickLeft = Gamepad.current.rightStick.left.ReadUnprocessedValue();
            rightStickRight = Gamepad.current.rightStick.right.ReadUnprocessedValue();

            dpadUp = Gamepad.current.dpad.up.ReadUnprocessedValue();
            dpadDown = Gamepad.current.dpad.down.ReadUnprocessedValue();
            dpadLeft = Gamepad.current.dpad.left.ReadUnprocessedValue();
            dpadRight = Gamepad.current.dpad.right.ReadUnprocessedValue();

            //https://stackoverflow.com/questions/64664168/what-are-gamepad-button-default-bindings-in-unitys-new-input-system

            keyEscPressed = Gamepad.current.startButton.wasPressedThisFrame;
            keyRPressed = Gamepad.current.yButton.wasPressedThisFrame;
            keyPPressed = Gamepad.current.xButton.wasPressedThisFrame;
            keyNPressed = Gamepad.current.bButton.wasPressedThisFrame;
            keyMPressed = Gamepad.current.selectButton.wasPressedThisFrame;
        }


        bool touched = false;
        //Mobile Touch
        if(Touch.activeTouches.Count > 0) {
            // Only the first touch counts, and only in the frame it begins, so a held finger does
            // not re-raise keyDown.
            touched = (Touch.activeTouches[0].phase == TouchPhase.Began);
        }

        //Remote Input controls: Comment these 2 if statements out for remote emulation
        bool touchM = false;
        if(Mouse.current != null) {
            touchM = Mouse.current.leftButton.wasPressedThisFrame;
        }
        bool keyD = false;
        if (Keyboard.current != null){
            keyD = (
                Keyboard.current.upArrowKey.wasPressedThisFrame || 
                Keyboard.current.downArrowKey.wasPressedThisFrame ||
                Keyboard.current.leftArrowKey.wasPressedThisFrame || 
                Keyboard.current.rightArrowKey.wasPressedThisFrame ||
                Keyboard.current.wKey.wasPressedThisFrame ||
                Keyboard.current.sKey.wasPressedThisFrame || 
                Keyboard.current.aKey.wasPressedThisFrame ||
                Keyboard.current.dKey.wasPressedThisFrame
            );
        }

        // Example: the left stick goes to 0.8 with keyJoyL clear, so keyDown is set and all
        // latches close. Next frame it is still 0.8 and keyJoyL blocks a repeat. The d-pad and
        // right-stick latches reopen at the checks below that same frame because those sources
        // read under 0.2.
        if(
            touched || touchM || keyD
            ||  ((dpadUp >= 0.2 || dpadDown >= 0.2 || dpadLeft >= 0.2 || dpadRight >= 0.2) && !keyJoyD)
            ||  ((leftStickUp >= 0.2 || leftStickDown >= 0.2 || leftStickLeft >= 0.2 || leftStickRight >= 0.2) && !keyJoyL)
            ||  ((rightStickUp >= 0.2 || rightStickDown >= 0.2 || rightStickLeft >= 0.2 || rightStickRight >= 0.2) && !keyJoyR)
        ) { 
            keyDown = true;
            keyJoyD = true;
            keyJoyL = true;
            keyJoyR = true;
        }
        // These release checks run after the press test, so a released source is ready again from
        // the next frame.
        if (dpadUp < 0.2 && dpadDown < 0.2 && dpadLeft < 0.2 && dpadRight < 0.2) {
            keyJoyD = false;
        }
        if (rightStickUp < 0.2 && rightStickDown < 0.2 && rightStickLeft < 0.2 && rightStickRight < 0.2) {
            keyJoyR = false;
        }
        if (leftStickUp < 0.2 && leftStickDown < 0.2 && leftStickLeft < 0.2 && leftStickRight < 0.2) {
            keyJoyL = false;
        }


        //Track Keyboard, Mouse and Gamepad
        btnName = "";

        //Touch
        //https://discussions.unity.com/t/raycasting-with-the-new-input-system/861383/33
        if(Touch.activeTouches.Count > 0) {
            // Touch takes priority; the first hit in the raycaster's result list names the button.
            m_PointerEventData = new PointerEventData(m_EventSystem);
            m_PointerEventData.position = Touch.activeTouches[0].screenPosition;
            var results = new System.Collections.Generic.List<RaycastResult>();
            m_Raycaster.Raycast(m_PointerEventData, results);
            if(results.Count > 0) {
                btnName = results.First().gameObject.name;
            } else {
                btnName = "";
            }    
        }

        //Mouse
        if (Mouse.current != null) {
            // Uses isPressed, so a held mouse button reports a button every frame, unlike touchM,
            // which fires only on the press frame. It is checked only when the touch path found
            // nothing.
            if (btnName=="" && Mouse.current.leftButton.isPressed){
                m_PointerEventData = new PointerEventData(m_EventSystem);
                m_PointerEventData.position = Mouse.current.position.ReadValue();
                var results = new System.Collections.Generic.List<RaycastResult>();
                m_Raycaster.Raycast(m_PointerEventData, results);
                if(results.Count > 0) {
                    btnName = results.First().gameObject.name;
                } else {
                    btnName = "";
                }    
            }
        }

        //Keyboard
        if (Keyboard.current != null && btnName==""){
            // When several directions are held, the order up, down, left, right decides; holding
            // up and right gives "upBtn".
            if (
                Keyboard.current.upArrowKey.isPressed || Keyboard.current.wKey.isPressed || 
                dpadUp >= 0.2 || leftStickUp >= 0.2 || rightStickUp >= 0.2
            ){
                btnName = "upBtn";
            }else if (
                Keyboard.current.downArrowKey.isPressed || Keyboard.current.sKey.isPressed || 
                dpadDown >= 0.2 || leftStickDown >= 0.2 || rightStickDown >= 0.2
            ){
                btnName = "downBtn";
            }else if (
                Keyboard.current.leftArrowKey.isPressed || Keyboard.current.aKey.isPressed ||
                dpadLeft >= 0.2 || leftStickLeft >= 0.2 || rightStickLeft >= 0.2
            ){
                btnName = "leftBtn";
            }else if (
                Keyboard.current.rightArrowKey.isPressed || Keyboard.current.dKey.isPressed ||
                dpadRight >= 0.2 || leftStickRight >= 0.2 || rightStickRight >= 0.2
            ){
                btnName = "rightBtn";
            }else{
                btnName = "";
            }

            // Escape or Start goes to the main menu when the game has not started, is paused or
            // has ended, and otherwise opens the in-game menu.
            if (keyEscPressed || Keyboard.current.escapeKey.wasPressedThisFrame){
                if (!mainGame.startGame || mainGame.pauseGame || mainGame.endGame){
                    mainGame.btnAction("mainMenuBtn");
                }else{
                    mainGame.btnAction("menuBtn");
                }
            }else if (
                keyRPressed || (Keyboard.current.ctrlKey.isPressed && Keyboard.current.rKey.wasPressedThisFrame)
            ){
                mainGame.btnAction("resetBtn");
            }else if (
                keyPPressed || (Keyboard.current.ctrlKey.isPressed && Keyboard.current.pKey.wasPressedThisFrame)
            ){
                mainGame.btnAction("prevLvlBtn");
            }else if (
                keyNPressed || (Keyboard.current.ctrlKey.isPressed && Keyboard.current.nKey.wasPressedThisFrame)
            ){
                mainGame.btnAction("nextLvlBtn");
            }else if (
                keyMPressed || (Keyboard.current.ctrlKey.isPressed && Keyboard.current.gKey.wasPressedThisFrame)
            ){
                mainGame.btnAction("mainMenuBtn");
            }
        }
    }
}
