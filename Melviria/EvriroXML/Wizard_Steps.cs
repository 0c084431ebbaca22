/*
 * Defines the wizard's navigation graph. Each named step has a next link, a previous link and an
 * ordered set of actions, where every action is a method name plus a fixed argument array.
 * Steps_Next and Steps_Prev move StepName_Cur along those links and run the actions of the step
 * they arrive at, switching to the "Exceptions" step when those actions fail with exceptions
 * logged. The Step_Next_Change overloads rewire links at run time from UI choices, and they
 * reroute through the "Messages" step when a message screen has to appear between two steps.
 * Several steps have empty links and are only ever run directly by the handlers in Wizard_Actions.
 */
using System;

namespace Melviria.EvriroXML
{
    public partial class Wizard
    {
        /// <summary>
        /// The main path is #START# → Init → Update → Declaration_Choice → PersonSelectionChoice →
        /// (optionally PersonSelection → PersonSelection_Update) → Declaration_Fill or
        /// Declaration_FillSupplementary → Declaration_Audit → Declaration_Validate →
        /// Declaration_ToXML → Declaration_ValidateXML → Declaration_Report → Declaration_Write →
        /// End → Unload.
        /// </summary>
        private void Steps_Init()
        {
            Steps.Add("#START#",                          new Step("#START#"));
            // Each link is assigned before any action that reads it is built. An action's argument
            // array copies the link string at that moment, so later changes through
            // Step_Next_Change never reach the arguments.
            Steps["#START#"].StepName_Next =              "Init";
            Steps["#START#"].StepName_Prev =              "";
            Steps.Add("Declaration_Audit",                new Step("Declaration_Audit"));
            Steps["Declaration_Audit"].StepName_Next =    "Declaration_Validate";
            Steps["Declaration_Audit"].StepName_Prev =    "Declaration_Choice";
            // Steps are looked up by key, so the order in which they are added here does not
            // affect navigation.
            Steps["Declaration_Audit"].Actions.Add("Wizard_Audit", new Action("Wizard_Audit", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Audit"].StepName_Next, Steps["Declaration_Audit"].StepName_Prev }));
            Steps["Declaration_Audit"].Actions.Add("Declaration_Audit", new Action("Declaration_Audit", new object[] { this, P }));
            Steps.Add("Declaration_Choice", new Step("Declaration_Choice"));
            // This is descriptive text, not a key. DeclarationChoiceSelectionChanged must replace
            // it before Steps_Next follows it, and Wizard_Choice receives this text unchanged.
            Steps["Declaration_Choice"].StepName_Next = "PersonSelectionChoice or Declaration_Delete";
            Steps["Declaration_Choice"].StepName_Prev = "";
            // P.Period_New and the choice list are rebuilt each time this step runs, which
            // includes returning to it through Steps_Prev.
            Steps["Declaration_Choice"].Actions.Add("Periode_Init", new Action("Periode_Init", new object[] { P }));
            Steps["Declaration_Choice"].Actions.Add("Declaration_Choice", new Action("Declaration_Choice", new object[] { EvriroSchoonmaak, this, P }));
            Steps["Declaration_Choice"].Actions.Add("Wizard_Choice", new Action("Wizard_Choice", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Choice"].StepName_Next, Steps["Declaration_Choice"].StepName_Prev }));
            Steps.Add("Declaration_Delete",                       new Step("Declaration_Delete"));
            // Deletion loops back to Declaration_Choice in both directions.
            Steps["Declaration_Delete"].StepName_Next =           "Declaration_Choice";
            Steps["Declaration_Delete"].StepName_Prev =           "Declaration_Choice";
            Steps["Declaration_Delete"].Actions.Add("Wizard_Fill_Delete_NoOption", new Action("Wizard_Fill_Delete_NoOption", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Delete"].StepName_Next, Steps["Declaration_Delete"].StepName_Prev }));
            Steps["Declaration_Delete"].Actions.Add("Declaration_Delete", new Action("Declaration_Delete", new object[] { P }));
            Steps.Add("Declaration_Fill",                         new Step("Declaration_Fill"));
            Steps["Declaration_Fill"].StepName_Next =             "Declaration_Audit";
            Steps["Declaration_Fill"].StepName_Prev =             "Declaration_Choice";
            // The link arguments are captured here, before DeclarationChoiceSelectionChanged can
            // rewire anything.
            Steps["Declaration_Fill"].Actions.Add("Wizard_RetrieveData", new Action("Wizard_RetrieveData", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Fill"].StepName_Next, Steps["Declaration_Fill"].StepName_Next }));
            Steps["Declaration_Fill"].Actions.Add("RetrieveData", new Action("RetrieveData", new object[] { P }));
            Steps["Declaration_Fill"].Actions.Add("Wizard_Fill_Delete_NoOption", new Action("Wizard_Fill_Delete_NoOption", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Fill"].StepName_Next, Steps["Declaration_Fill"].StepName_Prev }));
            // The last argument is false for a regular fill; the supplementary step below passes
            // true to the same method and is otherwise built from the same actions.
            Steps["Declaration_Fill"].Actions.Add("Declaration_Fill", new Action("Declaration_Fill", new object[] { this, P, false }));
            Steps.Add("Declaration_FillSupplementary",                new Step("Declaration_FillSupplementary"));
            Steps["Declaration_FillSupplementary"].StepName_Next =    "Declaration_Audit";
            Steps["Declaration_FillSupplementary"].StepName_Prev =    "Declaration_Choice";
            Steps["Declaration_FillSupplementary"].Actions.Add("Wizard_RetrieveData", new Action("Wizard_RetrieveData", new object[] { EvriroSchoonmaak, P, Steps["Declaration_FillSupplementary"].StepName_Next, Steps["Declaration_FillSupplementary"].StepName_Prev }));
            Steps["Declaration_FillSupplementary"].Actions.Add("RetrieveData", new Action("RetrieveData", new object[] { P }));
            Steps["Declaration_FillSupplementary"].Actions.Add("Wizard_Fill_Delete_NoOption", new Action("Wizard_Fill_Delete_NoOption", new object[] { EvriroSchoonmaak, P, Steps["Declaration_FillSupplementary"].StepName_Next, Steps["Declaration_FillSupplementary"].StepName_Prev }));
            Steps["Declaration_FillSupplementary"].Actions.Add("Declaration_Fill", new Action("Declaration_Fill", new object[] { this, P, true }));
            Steps.Add("Declaration_ToXML",                    new Step("Declaration_ToXML"));
            Steps["Declaration_ToXML"].StepName_Next =        "Declaration_ValidateXML";
            // Back is disabled from here through Declaration_Write, because an empty previous link
            // makes Steps_Prev return without doing anything.
            Steps["Declaration_ToXML"].StepName_Prev =        "";
            Steps["Declaration_ToXML"].Actions.Add("Wizard_ToXML", new Action("Wizard_ToXML", new object[] { EvriroSchoonmaak, P, Steps["Declaration_ToXML"].StepName_Next, Steps["Declaration_ToXML"].StepName_Prev }));
            Steps["Declaration_ToXML"].Actions.Add("Declaration_ToXML", new Action("Declaration_ToXML", new object[] { this, P }));
            Steps.Add("Declaration_Validate",                 new Step("Declaration_Validate"));
            Steps["Declaration_Validate"].StepName_Next =     "Declaration_ToXML";
            Steps["Declaration_Validate"].StepName_Prev =     "";
            Steps["Declaration_Validate"].Actions.Add("Wizard_Validate", new Action("Wizard_Validate", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Validate"].StepName_Next, Steps["Declaration_Validate"].StepName_Prev }));
            Steps["Declaration_Validate"].Actions.Add("Declaration_Validate", new Action("Declaration_Validate", new object[] { this, P }));
            Steps.Add("Declaration_ValidateXML",              new Step("Declaration_ValidateXML"));
            Steps["Declaration_ValidateXML"].StepName_Next =  "Declaration_Report";
            Steps["Declaration_ValidateXML"].StepName_Prev =  "";
            Steps["Declaration_ValidateXML"].Actions.Add("Wizard_ValidateXML", new Action("Wizard_ValidateXML", new object[] { EvriroSchoonmaak, P, Steps["Declaration_ValidateXML"].StepName_Next, Steps["Declaration_ValidateXML"].StepName_Prev }));
            Steps["Declaration_ValidateXML"].Actions.Add("Declaration_ValidateXML", new Action("Declaration_ValidateXML", new object[] { this, P }));
            Steps.Add("Declaration_Report",                   new Step("Declaration_Report"));
            Steps["Declaration_Report"].StepName_Next =       "Declaration_Write";
            Steps["Declaration_Report"].StepName_Prev =       "";
            Steps["Declaration_Report"].Actions.Add("Wizard_Report", new Action("Wizard_Report", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Report"].StepName_Next, Steps["Declaration_Report"].StepName_Prev }));
            Steps["Declaration_Report"].Actions.Add("Declaration_Report", new Action("Declaration_Report", new object[] { P }));
            Steps.Add("Declaration_Write",                    new Step("Declaration_Write"));
            Steps["Declaration_Write"].StepName_Next =        "End";
            Steps["Declaration_Write"].StepName_Prev =        "";
            Steps["Declaration_Write"].Actions.Add("Wizard_Write", new Action("Wizard_Write", new object[] { EvriroSchoonmaak, P, Steps["Declaration_Write"].StepName_Next, Steps["Declaration_Write"].StepName_Prev }));
            Steps["Declaration_Write"].Actions.Add("Declaration_Write", new Action("Declaration_Write", new object[] { P }));
            // Has no links and is run directly whenever another step fails with exceptions logged.
            Steps.Add("Exceptions",new Step("Exceptions"));
            Steps["Exceptions"].StepName_Next =  "";
            Steps["Exceptions"].StepName_Prev =  "";
            Steps["Exceptions"].Actions.Add("Wizard_Exceptions", new Action("Wizard_Exceptions", new object[] { EvriroSchoonmaak, P, Steps["Exceptions"].StepName_Next, Steps["Exceptions"].StepName_Prev }));
            Steps["Exceptions"].Actions.Add("LogExceptions_Show", new Action("LogExceptions_Show", new object[] { EvriroSchoonmaak, P }));
            // End's next link leads to Unload, which holds the final save, open and close actions.
            Steps.Add("End",new Step("End"));
            Steps["End"].StepName_Next =  "Unload";
            Steps["End"].StepName_Prev =  "";
            Steps["End"].Actions.Add("Wizard_End", new Action("Wizard_End", new object[] { EvriroSchoonmaak, P, Steps["End"].StepName_Next, Steps["End"].StepName_Prev }));
            // Run directly by DragDrop. After the files are handled, Declaration_Choice is rebuilt
            // so that the choices reflect the dropped input.
            Steps.Add("Handle_DroppedFiles",                    new Step("Handle_DroppedFiles"));
            Steps["Handle_DroppedFiles"].StepName_Next =        "";
            Steps["Handle_DroppedFiles"].StepName_Prev =        "";
            Steps["Handle_DroppedFiles"].Actions.Add("Handle_DroppedFiles", new Action("Handle_DroppedFiles", new object[] { EvriroSchoonmaak, P, DragAndDrop }));
            Steps["Handle_DroppedFiles"].Actions.Add("Declaration_Choice", new Action("Declaration_Choice", new object[] { EvriroSchoonmaak, this, P }));
            // Run directly by Import, with the same rebuild of Declaration_Choice after the files
            // are handled.
            Steps.Add("Handle_ImportedFiles",                   new Step("Handle_ImportedFiles"));
            Steps["Handle_ImportedFiles"].StepName_Next =       "";
            Steps["Handle_ImportedFiles"].StepName_Prev =       "";
            Steps["Handle_ImportedFiles"].Actions.Add("Handle_ImportedFiles", new Action("Handle_ImportedFiles", new object[] { EvriroSchoonmaak, P }));
            Steps["Handle_ImportedFiles"].Actions.Add("Declaration_Choice", new Action("Declaration_Choice", new object[] { EvriroSchoonmaak, this, P }));
            // Runs the initialization actions in the order they are added. Actions_Execute stops
            // at the first one that returns false.
            Steps.Add("Init",new Step("Init"));
            Steps["Init"].StepName_Next =  "Update";
            Steps["Init"].StepName_Prev =  "";
            Steps["Init"].Actions.Add("VersionInfo_Init", new Action("VersionInfo_Init", new object[] { EvriroSchoonmaak }));
            Steps["Init"].Actions.Add("LogExceptions_Init", new Action("LogExceptions_Init", new object[] { EvriroSchoonmaak, P }));
            Steps["Init"].Actions.Add("LogMessages_Init", new Action("LogMessages_Init", new object[] { EvriroSchoonmaak, P }));
            // This action receives the wizard itself, so it can call back into public members such
            // as Step_Next_Change or ResumeBlock.
            Steps["Init"].Actions.Add("CommandLineProperties_Init", new Action("CommandLineProperties_Init", new object[] { this, P }));
            Steps["Init"].Actions.Add("Wizard_Init", new Action("Wizard_Init", new object[] { EvriroSchoonmaak, P, Steps["Init"].StepName_Next, Steps["Init"].StepName_Prev }));
            Steps["Init"].Actions.Add("Properties_Init", new Action("Properties_Init", new object[] { P }));
            Steps["Init"].Actions.Add("Declaration_Init", new Action("Declaration_Init", new object[] { P }));
            Steps["Init"].Actions.Add("DAL_Init", new Action("DAL_Init", new object[] { P }));
            Steps["Init"].Actions.Add("DAL_COR_Init", new Action("DAL_COR_Init", new object[] { P }));
            // Its links start empty. The "Messages" branches of Step_Next_Change copy the links of
            // the step being rerouted into it each time it is inserted.
            Steps.Add("Messages",new Step("Messages"));
            Steps["Messages"].StepName_Next =  "";
            Steps["Messages"].StepName_Prev =  "";
            Steps["Messages"].Actions.Add("Wizard_Messages", new Action("Wizard_Messages", new object[] { EvriroSchoonmaak, P, Steps["Messages"].StepName_Next, Steps["Messages"].StepName_Prev }));
            Steps["Messages"].Actions.Add("LogMessages_Show", new Action("LogMessages_Show", new object[] { EvriroSchoonmaak, P }));
            Steps.Add("PersonSelection",                       new Step("PersonSelection"));
            Steps["PersonSelection"].StepName_Next =           "PersonSelection_Update";
            Steps["PersonSelection"].StepName_Prev =           "PersonSelectionChoice";
            Steps["PersonSelection"].Actions.Add("PersonSelection_Init", new Action("PersonSelection_Init", new object[] { EvriroSchoonmaak, P }));
            Steps["PersonSelection"].Actions.Add("Wizard_PersonSelection", new Action("Wizard_PersonSelection", new object[] { EvriroSchoonmaak, P, Steps["PersonSelection"].StepName_Next, Steps["PersonSelection"].StepName_Prev }));
            Steps.Add("PersonSelection_Update",                 new Step("PersonSelection_Update"));
            // Descriptive text that PersonSelectionChoiceSelectionChanged overwrites with a real
            // step name before Next reaches it.
            Steps["PersonSelection_Update"].StepName_Next =     "Declaration_Fill, Declaration_FillSupplementary";
            Steps["PersonSelection_Update"].StepName_Prev =     "PersonSelection";
            Steps["PersonSelection_Update"].Actions.Add("PersonSelection_Update", new Action("PersonSelection_Update", new object[] { EvriroSchoonmaak, this, P } ));
            Steps.Add("PersonSelectionChoice",                new Step("PersonSelectionChoice"));
            // Also descriptive text. DeclarationChoiceSelectionChanged sets it to the chosen fill
            // step, and the person-choice handler may redirect it.
            Steps["PersonSelectionChoice"].StepName_Next =    "Declaration_Fill, Declaration_FillSupplementary or PersonSelection_Update";
            Steps["PersonSelectionChoice"].StepName_Prev =    "Declaration_Choice";
            Steps["PersonSelectionChoice"].Actions.Add("PersonSelection_Choice", new Action("PersonSelection_Choice", new object[] { EvriroSchoonmaak, this, P }));
            Steps["PersonSelectionChoice"].Actions.Add("Wizard_PersonSelectionChoice", new Action("Wizard_PersonSelectionChoice", new object[] { EvriroSchoonmaak, P, Steps["PersonSelectionChoice"].StepName_Next, Steps["PersonSelectionChoice"].StepName_Prev }));
            // These two steps have empty links and are not on the main path. Report_Preview is run
            // directly by GenerateReport.
            Steps.Add("ReportGenerator",        new Step("ReportGenerator"));
            Steps["ReportGenerator"].StepName_Next =    "";
            Steps["ReportGenerator"].StepName_Prev =    "";
            Steps["ReportGenerator"].Actions.Add("Report_Init", new Action("Report_Init", new object[] { EvriroSchoonmaak, P }));
            Steps["ReportGenerator"].Actions.Add("Wizard_ReportGenerator", new Action("Wizard_ReportGenerator", new object[] { EvriroSchoonmaak, P, Steps["ReportGenerator"].StepName_Next, Steps["ReportGenerator"].StepName_Prev }));
            Steps.Add("Report_Preview",                     new Step("Report_Preview"));
            Steps["Report_Preview"].StepName_Next =         "";
            Steps["Report_Preview"].StepName_Prev =         "";
            Steps["Report_Preview"].Actions.Add("Report_Preview", new Action("Report_Preview", new object[] { EvriroSchoonmaak, P }));
            Steps.Add("Support",                            new Step("Support"));
            Steps["Support"].StepName_Next =                "";
            Steps["Support"].StepName_Prev =                "";
            Steps["Support"].Actions.Add("Wizard_Support", new Action("Wizard_Support", new object[] { EvriroSchoonmaak, P, Steps["Support"].StepName_Next, Steps["Support"].StepName_Prev }));
            Steps.Add("Unload",new Step("Unload"));
            Steps["Unload"].StepName_Next =  "";
            Steps["Unload"].StepName_Prev =  "End";
            // The messages are saved first, and the Unload action that takes only the UI object is
            // added last.
            Steps["Unload"].Actions.Add("SaveMessages", new Action("SaveMessages", new object[] { EvriroSchoonmaak, P}));
            Steps["Unload"].Actions.Add("OpenSaveFolder", new Action("OpenSaveFolder", new object[] { EvriroSchoonmaak, P }));
            Steps["Unload"].Actions.Add("OpenExcelReport", new Action("OpenExcelReport", new object[] { EvriroSchoonmaak, P }));
            Steps["Unload"].Actions.Add("Unload", new Action("Unload", new object[] { EvriroSchoonmaak }));
            Steps.Add("Update",                 new Step("Update"));
            Steps["Update"].StepName_Next =     "Declaration_Choice";
            Steps["Update"].StepName_Prev =     "";
            Steps["Update"].Actions.Add("Wizard_Update", new Action("Wizard_Update", new object[] { EvriroSchoonmaak, P, Steps["Update"].StepName_Next, Steps["Update"].StepName_Prev }));
            // Update also receives the wizard itself. Its next link leads to Declaration_Choice.
            Steps["Update"].Actions.Add("Update", new Action("Update", new object[] { this, EvriroSchoonmaak, P}));
        }

        public void Steps_Next()
        {
            // While resuming is blocked, the only allowed move is into the Messages step, so
            // blocking messages can still be shown.
            if (Log.ResumeIsBlocked && Steps[StepName_Cur].StepName_Next != "Messages")
            {
                // Cleared so that callers see that no step was taken.
                P.StepNext_ByCode = false;
                return;
            }

            // An empty next link ends navigation in this direction without running anything.
            if (Steps[StepName_Cur].StepName_Next == "") { return; }

            // StepName_Cur changes before the actions run, so after a failure the wizard is left
            // on the new step.
            StepName_Cur = Steps[StepName_Cur].StepName_Next;

            if (StepName_Cur != "")
            {
                Step step = Steps[StepName_Cur];
                // A false result with no logged exceptions leaves the wizard on the new step
                // without showing anything else.
                if (!Actions_Execute(step) && Log.Exceptions.Count > 0)
                {
                    Step toStep = Steps["Exceptions"];
                    Actions_Execute(toStep);
                }
            }
        }

        /// <summary>
        /// Rewires the current step. Example: if the current step's next link is
        /// "Declaration_ToXML", calling this with "Messages" sets Messages.next to
        /// "Declaration_ToXML", copies the current step's previous link into Messages, and sets the
        /// current step's next link to "Messages". Next then shows the messages and continues to
        /// Declaration_ToXML.
        /// </summary>
        public void Step_Next_Change(string stepName_Next)
        {
            Step step = Steps[StepName_Cur];
            if (stepName_Next == "Messages")
            {
                Steps[stepName_Next].StepName_Next = step.StepName_Next;
                Steps[stepName_Next].StepName_Prev = step.StepName_Prev;
            }
            // Done last, because the Messages branch above needs the current step's old next link.
            step.StepName_Next = stepName_Next;
        }

        /// <summary>
        /// Like the overload above, but it rewires the named step instead of the current one.
        /// </summary>
        public void Step_Next_Change(string stepName_Next, string stepToChange_Name)
        {
            Step stepToChange = Steps[stepToChange_Name];
            if (stepName_Next == "Messages")
            {
                Steps[stepName_Next].StepName_Next = stepToChange.StepName_Next;
                Steps[stepName_Next].StepName_Prev = stepToChange.StepName_Prev;
            }
            stepToChange.StepName_Next = stepName_Next;
        }

        /// <summary>
        /// Rewires the current step and records the selected period. There is no Messages rerouting
        /// in this overload.
        /// </summary>
        public void Step_Next_Change(string stepName_Next, int selectedPeriod)
        {
            Step step = Steps[StepName_Cur];
            step.StepName_Next = stepName_Next;
            P.Period_New = selectedPeriod;
        }
        /// <summary>
        /// Rewires the named step and records the selected period, again without Messages
        /// rerouting.
        /// </summary>
        public void Step_Next_Change(string stepName_Next, int selectedPeriod, string stepToChange_Name)
        {
            Step stepToChange = Steps[stepToChange_Name];
            stepToChange.StepName_Next = stepName_Next;
            P.Period_New = selectedPeriod;
        }

        public void Steps_Prev()
        {

            // Unlike Steps_Next, a block allows no move backward at all, not even into Messages.
            if (Log.ResumeIsBlocked) { return; }
            if (Steps[StepName_Cur].StepName_Prev == "") { return; }

            // Going back re-runs the actions of the previous step.
            StepName_Cur = Steps[StepName_Cur].StepName_Prev;

            if (StepName_Cur != "")
            {
                Step step = Steps[StepName_Cur];
                if (!Actions_Execute(step) && Log.Exceptions.Count > 0)
                {
                    Step toStep = Steps["Exceptions"];
                    Actions_Execute(toStep);
                }
            }
        }
    }
}
