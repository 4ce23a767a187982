/*
 * Defines the program's WPF routed UI commands as static properties, all created once in the
 * static constructor so that every window, menu and binding shares the same command objects. Seven
 * commands carry one keyboard gesture each, which WPF turns into the command when a matching
 * CommandBinding is reachable in the focused element's route. The other nine have no gesture and
 * are raised only by menus, buttons or other command sources.
 */
using System.Windows.Input;

namespace Y_Product
{
    public static class Y_Commands
    {
        /// <summary>
        /// The private setter leaves only the static constructor to assign these properties, so
        /// callers always read the one shared instance.
        /// </summary>
        public static RoutedUICommand NewOutputTurnover { get; private set; }

        public static RoutedUICommand NewInputTurnover { get; private set; }

        public static RoutedUICommand NewDirectory { get; private set; }

        public static RoutedUICommand RenameDirectory { get; private set; }

        public static RoutedUICommand MoveDirectory { get; private set; }

        public static RoutedUICommand SetAsRootDirectory { get; private set; }

        public static RoutedUICommand RemoveDirectory { get; private set; }

        public static RoutedUICommand AddTurnoverType { get; private set; }

        public static RoutedUICommand ModifyTurnoverType { get; private set; }

        public static RoutedUICommand MoveTurnoverType { get; private set; }

        public static RoutedUICommand DeleteTurnoverType { get; private set; }

        public static RoutedUICommand SiftTurnovers { get; private set; }

        public static RoutedUICommand YesterdayTurnover { get; private set; }

        public static RoutedUICommand TodayTurnover { get; private set; }

        public static RoutedUICommand PreviousDay { get; private set; }

        public static RoutedUICommand NextDay { get; private set; }

        /// <summary>
        /// The runtime runs this once, before the first property is read. Each command uses the
        /// same string for its text and name, and Y_Commands as its owner type; the text is what a
        /// menu item shows when it has no header of its own.
        /// </summary>
        static Y_Commands()
        {
            InputGestureCollection deleteList = new InputGestureCollection();
            // Key.Subtract is the numeric keypad minus, not the main-row minus key (OemMinus), so
            // Ctrl with the top-row minus will not fire this command. The third argument is only
            // display text.
            deleteList.Add(new KeyGesture(Key.Subtract, ModifierKeys.Control, "Ctrl + -"));
            Y_Commands.NewOutputTurnover = new RoutedUICommand("NewOutputTurnover", "NewOutputTurnover", typeof(Y_Commands), deleteList);

            InputGestureCollection saveList = new InputGestureCollection();
            // Key.Add is likewise the numeric keypad plus, so this gesture needs the keypad.
            saveList.Add(new KeyGesture(Key.Add, ModifierKeys.Control, "Ctrl + +"));
            Y_Commands.NewInputTurnover = new RoutedUICommand("NewInputTurnover", "NewInputTurnover", typeof(Y_Commands), saveList);

            InputGestureCollection FList = new InputGestureCollection();
            FList.Add(new KeyGesture(Key.F, ModifierKeys.Control, "Ctrl + F"));
            Y_Commands.SiftTurnovers = new RoutedUICommand("SiftTurnovers", "SiftTurnovers", typeof(Y_Commands), FList);

            InputGestureCollection YList = new InputGestureCollection();
            YList.Add(new KeyGesture(Key.Y, ModifierKeys.Control, "Ctrl + Y"));
            Y_Commands.YesterdayTurnover = new RoutedUICommand("YesterdayTurnover", "YesterdayTurnover", typeof(Y_Commands), YList);

            InputGestureCollection TList = new InputGestureCollection();
            TList.Add(new KeyGesture(Key.T, ModifierKeys.Control, "Ctrl + T"));
            Y_Commands.TodayTurnover = new RoutedUICommand("TodayTurnover", "TodayTurnover", typeof(Y_Commands), TList);

            InputGestureCollection leftArrowList = new InputGestureCollection();
            // Alt with the arrow keys steps the day backward and, below, forward.
            leftArrowList.Add(new KeyGesture(Key.Left, ModifierKeys.Alt, "Alt + <-"));
            Y_Commands.PreviousDay = new RoutedUICommand("PreviousDay", "PreviousDay", typeof(Y_Commands), leftArrowList);

            InputGestureCollection rightArrowList = new InputGestureCollection();
            rightArrowList.Add(new KeyGesture(Key.Right, ModifierKeys.Alt, "Alt + ->"));
            Y_Commands.NextDay = new RoutedUICommand("NextDay", "NextDay", typeof(Y_Commands), rightArrowList);

            // The directory and turnover-type commands below get no gesture collection, so no key
            // press raises them.
            Y_Commands.NewDirectory = new RoutedUICommand("NewDirectory", "NewDirectory", typeof(Y_Commands));

            Y_Commands.RenameDirectory = new RoutedUICommand("RenameDirectory", "RenameDirectory", typeof(Y_Commands));

            Y_Commands.MoveDirectory = new RoutedUICommand("MoveDirectory", "MoveDirectory", typeof(Y_Commands));

            Y_Commands.SetAsRootDirectory = new RoutedUICommand("SetAsRootDirectory", "SetAsRootDirectory", typeof(Y_Commands));

            Y_Commands.RemoveDirectory = new RoutedUICommand("RemoveDirectory", "RemoveDirectory", typeof(Y_Commands));

            Y_Commands.AddTurnoverType = new RoutedUICommand("AddTurnoverType", "AddTurnoverType", typeof(Y_Commands));

            Y_Commands.ModifyTurnoverType = new RoutedUICommand("ModifyTurnoverType", "ModifyTurnoverType", typeof(Y_Commands));

            Y_Commands.MoveTurnoverType = new RoutedUICommand("MoveTurnoverType", "MoveTurnoverType", typeof(Y_Commands));

            Y_Commands.DeleteTurnoverType = new RoutedUICommand("DeleteTurnoverType", "DeleteTurnoverType", typeof(Y_Commands));
        }
    }
}
