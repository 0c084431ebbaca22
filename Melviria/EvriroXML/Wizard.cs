/*
 * Runs a step-by-step wizard. The constructor builds a dictionary of named steps, and each step
 * holds actions that are invoked by method name through reflection. The wizard tracks the current
 * step by its name. Selection handlers on the UI change which step comes next and put the chosen
 * period into the shared Properties object P, which most actions receive as an argument. The
 * remaining methods run SQL through P.DalCor to delete the newest message record or to move
 * records from one status to another, and they report the result or any exception in a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;

namespace Melviria.EvriroXML
{
    public partial class Wizard
    {
        #region Properties

        /// <summary>
        /// The UI object passed to the constructor. The selection handlers read and write its
        /// controls, and Steps_Init puts this same reference into the argument lists of most
        /// actions.
        /// </summary>
        private EvriroSchoonmaak EvriroSchoonmaak { get; set; }

        /// <summary>
        /// Shared state for the whole run. Steps_Init places this one instance in the arguments of
        /// most actions, so a value set here, such as Period_New or Import_FileName, is visible to
        /// every action that runs later.
        /// </summary>
        private Properties P { get; set; }

        private Actions Actions { get; set; }

        private Type ActionsType { get; set; }
        /// <summary>
        /// A separate instance created from ActionsType. Every reflective call in Actions_Execute
        /// targets this object, not the Actions property, so any state the action methods keep
        /// lives here.
        /// </summary>
        private object ActionActivator { get; set; }

        /// <summary>
        /// LoonNr values captured by Person_SelectionStore. It stays null until that method has run
        /// once.
        /// </summary>
        private List<string> Selection { get; set; }

        private DragAndDrop DragAndDrop { get; set; }

        #endregion

        #region Properties for Steps 

        /// <summary>
        /// Keyed by step name. When Steps_Next or Steps_Prev follows a StepName_Next or
        /// StepName_Prev value, that value must be a key here or be empty, or the lookup throws.
        /// </summary>
        private Dictionary<string, Step> Steps { get; set; }
        /// <summary>
        /// The step that Steps_Next or Steps_Prev last moved to. The Step_Next_Change overloads
        /// that take no step name rewire this step.
        /// </summary>
        private string StepName_Cur { get; set; }

        /// <summary>
        /// Actions_Execute resets this flag before each action, so after a step it only reflects
        /// what the last action that ran left in P.
        /// </summary>
        public bool StepNext_ByCode { get { return P.StepNext_ByCode; } }

        #endregion

        #region Wizard

        public Wizard(EvriroSchoonmaak evriroSchoonmaak)
        {
            EvriroSchoonmaak = evriroSchoonmaak;
            // Created before Steps_Init because the Handle_DroppedFiles action captures this exact
            // instance in its arguments.
            DragAndDrop = new DragAndDrop(DragAndDrop.DropTypes.xml, DragDropEffects.Copy);
            P = new Properties();
            Actions = new Actions();
            ActionsType = Actions.GetType();
            ActionActivator = Activator.CreateInstance(ActionsType);
            Steps = new Dictionary<string, Step>();
            // Must run after EvriroSchoonmaak, P and DragAndDrop are assigned, because every
            // action's argument array captures those references when it is built; reassigning them
            // later would not reach the actions.
            Steps_Init();
            // "#START#" has no actions and links to "Init", so the first Steps_Next call runs the
            // initialization step.
            StepName_Cur = "#START#";
        }

        #endregion

        #region Actions_Execute

        /// <summary>
        /// Runs the step's actions in the dictionary's enumeration order and stops at the first one
        /// that returns false. A step with no actions returns true. Each named method must exist on
        /// ActionsType and return bool, because the boxed result is unboxed to bool.
        /// </summary>
        private bool Actions_Execute(Step step)
        {

            bool bResult = false;

            foreach (Action item in step.Actions.Values)
            {
                // Cleared before every action, so an action that sets it only affects how the
                // caller reads it if no later action in the same step resets it.
                P.StepNext_ByCode = false;
                // Binds by the action's name and its argument array. A missing method makes
                // InvokeMember throw, and an exception thrown inside the action reaches the caller
                // wrapped in a TargetInvocationException.
                bResult = (bool)ActionsType.InvokeMember(item.Name, BindingFlags.InvokeMethod, Type.DefaultBinder, ActionActivator, item.Arguments);
                if (!bResult) { return false; }
            }

            return true;
        }

        #endregion
        #region Naming conform the wizard step names

        public void DeclarationChoiceSelectionChanged()
        {
            // The combo box items must be Structs.ChoiceType; the cast throws on any other item
            // type.
            Structs.ChoiceType ctResult = (Structs.ChoiceType)EvriroSchoonmaak.DeclarationChoice.SelectedItem;

            switch (ctResult.ChoiceName)
            {
                case "Delete":
                    // The current step's next link is pointed at the delete step, and
                    // ChoiceTextCentre, converted to an int, becomes P.Period_New.
                    Step_Next_Change("Declaration_Delete", Convert.ToInt32(ctResult.ChoiceTextCentre));
                    EvriroSchoonmaak.Label_Fill_Delete_NoOption.Text = (" Verwijderen");
                    break;
                case "Fill":
                    // Fill takes two hops. PersonSelectionChoice's next link is set to
                    // Declaration_Fill, then the current step's next link is set to
                    // PersonSelectionChoice, giving current → PersonSelectionChoice →
                    // Declaration_Fill.
                    Step_Next_Change("Declaration_Fill", Convert.ToInt32(ctResult.ChoiceTextCentre), "PersonSelectionChoice");
                    Step_Next_Change("PersonSelectionChoice");
                    EvriroSchoonmaak.Label_Fill_Delete_NoOption.Text = ( " Opbouwen");
                    break;
                case "FillSupplementary":
                    Step_Next_Change("Declaration_FillSupplementary", Convert.ToInt32( ctResult.ChoiceTextCentre), "PersonSelectionChoice");
                    Step_Next_Change("PersonSelectionChoice");
                    EvriroSchoonmaak.Label_Fill_Delete_NoOption.Text = (" Opbouwen");
                    break;
                case "NoOption":
                    Step_Next_Change("Declaration_NoOption");
                    EvriroSchoonmaak.Label_Fill_Delete_NoOption.Text = (" ");
                    // Sets Log.ResumeIsBlocked. Steps_Next then refuses to move unless the next
                    // step is "Messages", until ResumeUnBlockWithApproval clears the flag.
                    ResumeBlock(true);
                    break;
                default:
                    break;
            }

            // Runs for every choice, including an unknown one, which otherwise changes nothing.
            EvriroSchoonmaak.Button_Next.Focus();
        }

        public void PersonSelectionChoiceSelectionChanged()
        {
            Structs.ChoiceType ctResult = (Structs.ChoiceType)EvriroSchoonmaak.PersionSelectionChoice.SelectedItem;

            switch (ctResult.ChoiceName)
            {
                case "ALL":
                    // This undoes an earlier "SEL". Example: after Fill,
                    // PersonSelectionChoice.next is "Declaration_Fill". SEL saves
                    // "Declaration_Fill" into PersonSelection_Update.next and sets next to
                    // "PersonSelection". Choosing ALL afterwards copies "Declaration_Fill" back.
                    if (Steps["PersonSelectionChoice"].StepName_Next == "PersonSelection")
                    {
                        Step_Next_Change(Steps["PersonSelection_Update"].StepName_Next, "PersonSelectionChoice");
                    }
                    Step_Next_Change(Steps["PersonSelectionChoice"].StepName_Next);
                    break;
                case "SEL":
                    // Saves the fill step chosen earlier as the target after
                    // PersonSelection_Update, then sends the current step to PersonSelection. The
                    // path becomes PersonSelection → PersonSelection_Update → fill step.
                    Step_Next_Change(Steps["PersonSelectionChoice"].StepName_Next, "PersonSelection_Update");
                    Step_Next_Change("PersonSelection");
                    break;
                default:
                    break;
            }

            EvriroSchoonmaak.Button_Next.Focus();
        }

        #endregion

        #region Evriro sp-schoonmaak

        public void Schoonmaak_RemoveLastDeclaration()
        {
            try
            {
                // A null P.DalCor means no database connection was set up. The else branch only
                // shows a message, and its wording depends on whether support mode was started
                // from the command line.
                if (P.DalCor != null)
                {
                    // Takes the highest BerichtId and deletes the rows with that id from the
                    // header table and then from the detail table.
                    string berichtId = P.DalCor.Execute_Scalar("SELECT BerichtId FROM EVRIROXML_BERICHT ORDER BY BerichtId DESC");
                    P.DalCor.Execute_NonQuery(" DELETE FROM EVRIROXML_BERICHT WHERE BerichtId = " + berichtId);
                    P.DalCor.Execute_NonQuery(" DELETE FROM EvriroXML_BerichtDetail WHERE BerichtId = " + berichtId);
                    MessageBox.Show("DONE");
                }
                else
                {
                    string message = P.CommandLineProperties.Support ? "Je hebt Support mode opgestart zonder database parameters, kan geen verbinding maken naar de database \r\n" +
                                                                       "Als je de status wilt update via Support dan moeten de Evriro database parameters op gegevens worden."
                                                                     : "Database parameters zijn niet gevuld kan verbinding maken naar de database";
                    MessageBox.Show(message);
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a failure of the query or of either delete, is reported
                // only through its message. The method itself never throws.
                MessageBox.Show(ex.Message);
            }

        }
        public void Schoonmaak_UpdateStatus(string StatusFrom, string StatusTo)
        {
            try
            {
                if (P.DalCor != null)
                {
                    // Every row with status StatusFrom is moved to StatusTo. Both values go
                    // through Sql_Quote, so a value such as O'Brien is written as 'O''Brien'.
                    P.DalCor.Execute_NonQuery(" UPDATE EVRIROXML_BERICHT " +
                                              " SET STATUS = '" + Sql_Quote(StatusTo) + "'" +
                                              " WHERE STATUS = '" + Sql_Quote(StatusFrom) + "'");
                    MessageBox.Show("DONE");
                }
                else
                {
                    string message = P.CommandLineProperties.Support ? "Je hebt Support mode opgestart zonder database parameters, kan geen verbinding maken naar de database \r\n" +
                                                                       "Als je de status wilt update via Support dan moeten de Evriro database parameters op gegevens worden."
                                                                     : "Database parameters zijn niet gevuld kan verbinding maken naar de database";
                    MessageBox.Show(message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL string literal. A null input
        /// returns null, which the string concatenation in the caller turns into an empty literal
        /// ''.
        /// </summary>
        private static string Sql_Quote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
