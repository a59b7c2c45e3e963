/*
 * Routes canvas-editor input to registered actions: one optional idle action, one action per
 * device button, one wheel action and one key action. A press of a registered button while no
 * button is active makes that button current, raises EvActionStarting, ends the idle action and
 * starts the button action. Until the action finishes, moves and releases go to it, presses and
 * releases of other buttons go to its Other* handlers, and key events are dropped. When a button
 * action raises EvFinished, the manager ends it, clears currentButton and restarts the idle
 * action.
 */
namespace SpriteEditor
{
    internal class CanvasEditActionManager : ICanvasEditActionManager
    {
        // ============================================================ フィールド

        private ICanvasEditIdleAction? idleAction;
        private Dictionary<DeviceButtonType, ICanvasEditButtonAction> buttonActions = new();
        private ICanvasEditWheelAction? wheelAction;
        private ICanvasEditKeyAction? keyAction;

        /// <summary>
        /// Button whose action is running, or DeviceButtonType.None while idle; KeyDown, KeyUp and
        /// MouseDown all branch on whether it is None.
        /// </summary>
        private DeviceButtonType currentButton;

        /// <summary>
        /// Raised with the chosen action before the idle action ends and before OnStart, which is
        /// why MouseDown checks the dictionary again afterwards.
        /// </summary>
        public event Action<ICanvasEditButtonAction> EvActionStarting = (a) => { };

        // ============================================================ パブリック メソッド

        // 追加、削除

        public void SetIdleAction(ICanvasEditIdleAction action)
        {
            idleAction = action;
        }
        public void RemoveIdleAction()
        {
            idleAction = null;
        }

        public void SetButtonAction(DeviceButtonType type, ICanvasEditButtonAction action)
        {
            buttonActions[type] = action;
            // Each call adds another subscription to the action's EvFinished; the handler ignores
            // the sender and always ends whatever action is current.
            action.EvFinished += onButtonActionFinished;
        }
        public void RemoveButtonAction(DeviceButtonType type)
        {
            // Throws while that button's action is running, so the running action cannot be
            // removed mid-gesture; passing None while idle also throws, because None equals the
            // idle value.
            if (currentButton == type) throw new Exception();
            buttonActions.Remove(type);
        }

        public void SetWheelAction(ICanvasEditWheelAction action)
        {
            wheelAction = action;
        }
        public void RemoveWheelAction()
        {
            wheelAction = null;
        }

        public void SetKeyAction(ICanvasEditKeyAction action)
        {
            keyAction = action;
        }
        public void RemoveKeyAction()
        {
            keyAction = null;
        }

        // 各アクションのイベントのコール

        public void MouseDown(CanvasEditMouseActionArgs e)
        {
            // Only a press while idle can start an action; while idle, a press of an unregistered
            // button is dropped.
            if (currentButton == DeviceButtonType.None)
            {
                if (buttonActions.ContainsKey(e.Button))
                {
                    currentButton = e.Button;
                    EvActionStarting.Invoke(buttonActions[currentButton]);

                    if (buttonActions.ContainsKey(currentButton))
                    {
                        // The idle action is ended before the button action starts, so the two
                        // never run at the same time.
                        idleAction?.OnEnd();
                        CanvasEditMouseActionStartArgs args = new(e.Canvas);
                        buttonActions[currentButton].OnStart(args);

                        // OnStart()でアクションが変更するイベントが登録される可能性があるので再チェック
                        if (buttonActions.ContainsKey(currentButton))
                        {
                            buttonActions[currentButton].MouseDown(e);
                        }
                    }
                }
            }
            else
            {
                // While an action runs, further presses of its own button reach MouseDown and
                // presses of any other button reach OtherMouseDown.
                if (currentButton == e.Button)
                {
                    buttonActions[currentButton].MouseDown(e);
                }
                else
                {
                    buttonActions[currentButton].OtherMouseDown(e);
                }
            }
        }
        public void MouseMove(CanvasEditMouseActionArgs e)
        {
            // Moves go to the running action when currentButton has a registered action; otherwise
            // they go to the idle action.
            if (buttonActions.ContainsKey(currentButton))
            {
                buttonActions[currentButton].MouseMove(e);
            }
            else 
            {
                idleAction?.MouseMove(e);
            }
        }
        /// <summary>
        /// A release does not end the action; only EvFinished or End clears currentButton.
        /// </summary>
        public void MouseUp(CanvasEditMouseActionArgs e)
        {
            if (buttonActions.ContainsKey(currentButton))
            {
                if (currentButton == e.Button)
                {
                    buttonActions[currentButton].MouseUp(e);
                }
                else
                {
                    buttonActions[currentButton].OtherMouseUp(e);
                }
            }
        }
        public void MouseWheel(CanvasEditMouseActionArgs e)
        {
            wheelAction?.MouseWheel(e);
        }
        public void MouseEnter()
        {
            idleAction?.MouseEnter();
        }
        public void MouseLeave()
        {
            idleAction?.MouseLeave();
        }
        public void KeyDown(EditorKeyEventArgs e)
        {
            if (currentButton == DeviceButtonType.None)
            {
                keyAction?.KeyDown(e);
            }
        }
        public void KeyUp(EditorKeyEventArgs e)
        {
            if (currentButton == DeviceButtonType.None)
            {
                keyAction?.KeyUp(e);
            }
        }

        // 開始と終了

        public void Start()
        {
            idleAction?.OnStart();
        }
        /// <summary>
        /// A running button action is ended with the given reason and currentButton is cleared
        /// without touching the idle action; only when nothing runs is the idle action ended.
        /// Neither path restarts the idle action; Start does that.
        /// </summary>
        public void End(CanvasEditActionEndReason reason)
        {
            if (buttonActions.ContainsKey(currentButton))
            {
                buttonActions[currentButton].OnEnd(reason);
                currentButton = DeviceButtonType.None;
                return;
            }
            idleAction?.OnEnd();
        }

        // ============================================================ イベントハンドラ

        private void onButtonActionFinished(ICanvasEditButtonAction sender)
        {
            // An EvFinished raised while nothing runs is ignored; otherwise the current action is
            // ended with Finished and the idle action is started again.
            if (currentButton == DeviceButtonType.None) return;
            buttonActions[currentButton].OnEnd(CanvasEditActionEndReason.Finished);
            currentButton = DeviceButtonType.None;
            idleAction?.OnStart();
        }
    }
}
