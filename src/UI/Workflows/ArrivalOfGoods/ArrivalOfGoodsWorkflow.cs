/*
 * Leads one incoming buy-back device through acceptance in a fixed order of calls. SearchOrder
 * loads the order and resets the shared state. CheckDevice stores the IMEI, optical condition and
 * colour and turns deviations into counter-offer reasons, and AddImage attaches photos to those
 * reasons. Finish books the device and asks for a counter-offer decision, which SendCounterOffer
 * can then pass to ProposeCounterOffer. The device's values live in public static fields and in
 * DataCollection, so they outlast each call until SearchOrder resets them, while RunStep handles
 * the special cases in _steps once an order is found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic;
using EigenbelegToolAlpha.UI.Workflows.CounterOffer;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods
{
    /// <summary>
    /// Warenannahme of a Back Market buy-back device: the shipping number finds the order, the IMEI,
    /// optical condition and defects are checked against the listing (CounterOfferChecker), the
    /// special cases run as WorkflowSteps, DBCreator books the device, and a detected deviation
    /// leads to a counter offer (CounterOfferDecisionMaker).
    /// </summary>
    public class ArrivalOfGoodsWorkflow : Form
    {
        /// <summary>Values of the device in work, read by LogicHelper, CounterOfferChecker and DBCreator.</summary>
        public static string _imeiInput;
        public static string opticalCondition;
        /// <summary>
        /// Set by SearchOrder for each found order to the last repair id plus one, so a last id of
        /// 120 gives 121; repairState is set there to the Tested state, and color is taken from the
        /// colour box in CheckDevice.
        /// </summary>
        public static int nextRepairId;
        public static string repairState;
        public static string color;

        /// <summary>
        /// Defects to choose from: the labels of CounterOfferReasons.mapping for a broken part or a function
        /// (no scratches, no model deviation). The cracked display goes by the name the counter-offer catalog
        /// and the grade rules use, "Display Glas Bruch".
        /// </summary>
        private static readonly string[] possibleDefects = new[] { "Display Glas Bruch" }
            .Concat(CounterOfferReasons.mapping
                .Where(m => !CounterOfferReasons.opticalIdentifiersABC.Contains(m.Value) && m.Value != "smartphone_cracked_screen" && m.Value != "smartphone_wrong_model")
                .Select(m => m.Key))
            .ToArray();

        private TextBox textBox_ShippingNumber, textBox_Imei, textBox_Color, textBox_Battery, textBox_Comment;
        private NumericUpDown numericUpDown_ChargingCycles;
        private ComboBox comboBox_Condition;
        private CheckBox checkBox_Cellular;
        private CheckedListBox checkedListBox_Defects;
        private ListBox listBox_Steps, listBox_CounterOffers;
        private Label label_Order;
        private Button button_Search, button_Check, button_Image, button_RunStep, button_Finish, button_SendCounterOffer;

        /// <summary>
        /// _steps holds the special cases in the same order as listBox_Steps, so a list index picks
        /// its step. _decision is set by Finish and read by SendCounterOffer. _startTime marks when
        /// the order was found and is passed to DBCreator.
        /// </summary>
        private List<WorkflowStep> _steps;
        private CounterOfferDecision _decision;
        private DateTime _startTime;

        public ArrivalOfGoodsWorkflow()
        {
            Text = "Warenannahme";
            ClientSize = new Size(1200, 800);
            StartPosition = FormStartPosition.CenterScreen;

            label_Order = new Label { Location = new Point(243, 160), Size = new Size(930, 60), Text = "Bitte Sendungsnummer scannen." };
            textBox_ShippingNumber = AddInput("Sendungsnummer", 243, 115, 300);
            button_Search = AddButton("Suchen", 733, 113, (sender, e) => SearchOrder());

            textBox_Imei = AddInput("IMEI / Seriennummer", 243, 230, 300);
            comboBox_Condition = new ComboBox { Location = new Point(413, 265), Size = new Size(300, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_Condition.Items.AddRange(OpticalConditions.possibleValues);
            AddLabel("Optischer Zustand", 243, 268);
            textBox_Color = AddInput("Farbe", 243, 300, 300);
            textBox_Battery = AddInput("Akkukapazität (%)", 243, 335, 300);
            AddLabel("Ladezyklen", 243, 373);
            numericUpDown_ChargingCycles = new NumericUpDown { Location = new Point(413, 370), Size = new Size(300, 24), Maximum = 10000 };
            checkBox_Cellular = new CheckBox { Location = new Point(413, 400), Size = new Size(300, 24), Text = "Mobilfunk (Cellular)" };
            textBox_Comment = AddInput("Kommentar", 243, 430, 300);

            AddLabel("Defekte", 743, 230);
            checkedListBox_Defects = new CheckedListBox { Location = new Point(743, 255), Size = new Size(430, 200), CheckOnClick = true };
            checkedListBox_Defects.Items.AddRange(possibleDefects);

            button_Check = AddButton("Prüfen", 243, 470, (sender, e) => CheckDevice());
            AddLabel("Erkannte Abweichungen (Gegenangebot)", 243, 515);
            listBox_CounterOffers = new ListBox { Location = new Point(243, 540), Size = new Size(470, 140) };
            button_Image = AddButton("Bild hinzufügen", 243, 690, (sender, e) => AddImage());

            AddLabel("Sonderfälle", 743, 470);
            listBox_Steps = new ListBox { Location = new Point(743, 495), Size = new Size(430, 80) };
            button_RunStep = AddButton("Sonderfall ausführen", 743, 585, (sender, e) => RunStep(listBox_Steps.SelectedIndex));

            button_Finish = AddButton("Warenannahme abschließen", 743, 640, (sender, e) => Finish());
            button_SendCounterOffer = AddButton("Gegenangebot senden", 743, 690, (sender, e) => SendCounterOffer());
            // Stays disabled until Finish finds that a counter offer is worthwhile.
            button_SendCounterOffer.Enabled = false;

            // Only the controls built directly are added here; AddInput, AddLabel and AddButton
            // add their own.
            Controls.AddRange(new Control[] { label_Order, comboBox_Condition, numericUpDown_ChargingCycles, checkBox_Cellular,
                checkedListBox_Defects, listBox_CounterOffers, listBox_Steps });

            _steps = new List<WorkflowStep>
            {
                new WorkflowStep
                {
                    // The IMEI and lock cases set CloseWindow, so RunStep closes the window after
                    // their message; the SIM case does not set it.
                    StepName = "IMEI nicht identifizierbar", Category = "IMEI", ShowMessageBox = true, CloseWindow = true,
                    Description = "Der Auftrag wird bei Back Market pausiert und der Kunde gebeten, das Gerät aus seinem Konto zu entfernen.",
                    ActionToInvoke = LogicHelper.IMEINotIdentifiable
                },
                new WorkflowStep
                {
                    StepName = "Gerät gesperrt", Category = "Sperre", ShowMessageBox = true, CloseWindow = true,
                    Description = "Der Auftrag wird bei Back Market pausiert. Frist bis zur Rücksendung: ",
                    ActionToInvoke = LogicHelper.LockedDeviceProcess
                },
                new WorkflowStep
                {
                    StepName = "SIM-Karte im Gerät", Category = "SIM", ShowMessageBox = true, RequiresPrinting = true,
                    Description = "Der Kunde wird informiert und das Etikett für die SIM-Karte gedruckt.",
                    ActionToInvoke = LogicHelper.SimCardProcess
                },
            };
            // Each entry reads as category, colon, name, for example "SIM: SIM-Karte im Gerät".
            listBox_Steps.Items.AddRange(_steps.Select(s => s.Category + ": " + s.StepName).ToArray());

            new NavBar(this);
            new UIHelper(this);
        }

        /// <summary>
        /// Places the label at x, 3 px lower so it lines up with the box text, and the box 170 px
        /// to its right. AddInput("Farbe", 243, 300, 300) gives a label at (243, 303) and a box at
        /// (413, 300), the column the combo box and numeric field also use.
        /// </summary>
        private TextBox AddInput(string text, int x, int y, int width)
        {
            AddLabel(text, x, y + 3);
            TextBox textBox = new TextBox { Location = new Point(x + 170, y), Size = new Size(width, 24) };
            Controls.Add(textBox);
            return textBox;
        }

        private void AddLabel(string text, int x, int y)
        {
            Controls.Add(new Label { Text = text, Location = new Point(x, y), AutoSize = true });
        }

        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y), Size = new Size(220, 35) };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>Finds the buy-back order of the last two months with this tracking number.</summary>
        private void SearchOrder()
        {
            string shippingNumber = textBox_ShippingNumber.Text.Trim();
            // The scanned text may match either the tracking number or the public order id; of
            // several matches the first is taken.
            BuyBackOrder order = new BackMarketAPIHandler().GetBuyBackOrders(DateTime.Now.AddMonths(-2))
                .FirstOrDefault(o => o.TrackingNumber == shippingNumber || o.OrderPublicId == shippingNumber);
            if (order == null)
            {
                MessageBox.Show("Zu dieser Sendungsnummer wurde kein Ankaufsauftrag gefunden.");
                return;
            }

            // A new order resets what is left from the previous device: start time, IMEI, optical
            // condition, reasons, decision and the send button. Because of this, Finish refuses
            // until CheckDevice has run for this order.
            _startTime = DateTime.Now;
            _imeiInput = null;
            opticalCondition = null;
            // The order is stored in DataCollection before DetermineWorkflowData runs, and
            // DataCollection.WorkflowData is read only after that call.
            DataCollection.BuybackOrder = order;
            DataCollection.CounterOfferReasons = new List<Logic.CounterOfferReason>();
            LogicHelper.DetermineWorkflowData();
            nextRepairId = new RepairService(new DBManager()).GetLastRepairId() + 1;
            repairState = RepairStates.Tested.Value;
            _decision = null;
            button_SendCounterOffer.Enabled = false;
            listBox_CounterOffers.Items.Clear();

            WorkflowData data = DataCollection.WorkflowData;
            label_Order.Text = $"Auftrag {order.OrderPublicId}: {order.Listing.Title} | Grade {data.Grade} ({order.Listing.Grade}) | " +
                $"{order.OriginalPrice.Value:0.00} € | {order.Customer.FirstName} {order.Customer.LastName}, {order.ReturnAddress.Country}";
            // Hints are appended as extra lines to the order label rather than shown as message
            // boxes.
            if (LogicHelper.HasTrueTone(data.Model))
                label_Order.Text += "\r\nTrue Tone prüfen.";
            if (LogicHelper.DeviceChargedBefore(shippingNumber))
                label_Order.Text += "\r\nDas Gerät war beim Eingang bereits geladen.";
        }

        /// <summary>Runs the model, storage, optical and technical checks; the deviations become counter-offer reasons.</summary>
        private void CheckDevice()
        {
            // All three are required: a found order, a non-blank IMEI and a chosen optical
            // condition. Without them nothing is checked.
            if (DataCollection.BuybackOrder == null || comboBox_Condition.SelectedItem == null || textBox_Imei.Text.Trim() == "")
            {
                MessageBox.Show("Bitte zuerst den Auftrag suchen, die IMEI eingeben und den optischen Zustand wählen.");
                return;
            }
            // Finish later compares this trimmed IMEI with the box, so editing the IMEI after
            // checking forces a new check.
            _imeiInput = textBox_Imei.Text.Trim();
            opticalCondition = comboBox_Condition.SelectedItem.ToString();
            color = textBox_Color.Text;

            CounterOfferChecker checker = new CounterOfferChecker();
            // Model and storage are compared only when the serial number identifies a smartphone.
            // The optical condition is always compared, and each ticked defect is checked against
            // the order's grade.
            if (LogicHelper.IsSmartphoneBySerialNo(_imeiInput))
            {
                checker.CheckDeviationModel();
                checker.CheckDeviationStorage();
            }
            checker.CheckOpticalDeviation();
            // CheckedItems are strings because the list was filled from possibleDefects.
            foreach (string defect in checkedListBox_Defects.CheckedItems)
            {
                checker.CheckTechnicalDeviation(defect, DataCollection.WorkflowData.Grade);
            }

            // The detected deviations replace the reasons list as a whole, so photos attached
            // earlier with AddImage are dropped on a new check. A reason's name joins reason and
            // details with a space.
            DataCollection.CounterOfferReasons = CounterOfferChecker.DetectedCounterOffers
                .Select(item => new Logic.CounterOfferReason { Identifier = item.Identifier, Name = item.Reason + " " + item.Details })
                .ToList();
            listBox_CounterOffers.Items.Clear();
            listBox_CounterOffers.Items.AddRange(DataCollection.CounterOfferReasons.Select(r => r.Name).ToArray());
            if (DataCollection.CounterOfferReasons.Count == 0)
                MessageBox.Show("Keine Abweichung zum Auftrag.");
        }

        /// <summary>Attaches a photo (proof) to the selected counter-offer reason.</summary>
        private void AddImage()
        {
            if (listBox_CounterOffers.SelectedIndex < 0)
            {
                MessageBox.Show("Bitte zuerst eine Abweichung auswählen.");
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Bilder|*.jpg;*.jpeg;*.png" })
            {
                // The list box was filled from CounterOfferReasons in the same order, so its
                // selected index addresses the same reason. The file is read whole into memory,
                // and a new photo replaces that reason's earlier one.
                if (dialog.ShowDialog() == DialogResult.OK)
                    DataCollection.CounterOfferReasons[listBox_CounterOffers.SelectedIndex].ImageData = File.ReadAllBytes(dialog.FileName);
            }
        }

        private void RunStep(int index)
        {
            // The index is -1 when no step is selected in the list.
            if (index < 0 || DataCollection.BuybackOrder == null)
            {
                MessageBox.Show("Bitte zuerst den Auftrag suchen und einen Sonderfall auswählen.");
                return;
            }
            WorkflowStep step = _steps[index];
            // The action runs before the message. For the lock case the message ends with the
            // deadline from GetDeadlineForLockedDevice, formatted as a date.
            step.ActionToInvoke?.Invoke();
            if (step.ShowMessageBox)
                MessageBox.Show(step.Description + (step.Category == "Sperre" ? LogicHelper.GetDeadlineForLockedDevice().ToString("dd.MM.yyyy") : ""), step.StepName);
            if (step.CloseWindow)
                Close();
        }

        /// <summary>Books the device (DBCreator) and decides whether a counter offer is due.</summary>
        private void Finish()
        {
            // Also refused when the IMEI box no longer equals the checked IMEI. This includes the
            // state after a successful Finish, because _imeiInput is then cleared.
            if (DataCollection.BuybackOrder == null || opticalCondition == null || _imeiInput != textBox_Imei.Text.Trim())
            {
                MessageBox.Show("Bitte zuerst den Auftrag suchen und das Gerät prüfen.");
                return;
            }
            WorkflowData data = DataCollection.WorkflowData;
            string[] defects = checkedListBox_Defects.CheckedItems.Cast<string>().ToArray();
            // The model from the IMEI check is used, falling back to the order's model when it is
            // null. The charging cycles are a whole number from 0 to 10000, so the int cast keeps
            // their value.
            new DBCreator().CreateObjectsDB(_startTime, textBox_Comment.Text, defects, _imeiInput, DataCollection.ModelIMEICheck ?? data.Model,
                data.Brand, DataCollection.StorageIMEICheck.ToString(), textBox_Battery.Text, (int)numericUpDown_ChargingCycles.Value, checkBox_Cellular.Checked);
            // No device, or a device with another IMEI, means nothing was booked for this check;
            // the method then ends without a message.
            if (DBCreator.device == null || DBCreator.device.IMEI != _imeiInput)
                return;

            _imeiInput = null;
            string message = "Das Gerät wurde als Reparatur " + DBCreator.device.RepairId + " angelegt.";
            if (DataCollection.CounterOfferReasons.Count > 0)
            {
                // The decision maker takes a list of repair ids; here it holds one, so the first
                // result belongs to this device.
                _decision = new CounterOfferDecisionMaker().ProcessPotentialCounterOffers(new List<int> { DBCreator.device.RepairId })[0];
                message += $"\r\nAnkauf {_decision.PurchasePrice:0.00} € ({_decision.PurchaseGrade}), tatsächlich {_decision.DownrankGrade}: {_decision.DownrankPrice:0.00} €." +
                    (_decision.IsCounterOffer ? "\r\nEin Gegenangebot lohnt sich." : "\r\nKein Gegenangebot nötig.");
                // Sending is enabled only when the decision says a counter offer is worthwhile.
                button_SendCounterOffer.Enabled = _decision.IsCounterOffer;
            }
            MessageBox.Show(message);
        }

        private void SendCounterOffer()
        {
            // Does nothing until Finish has produced a decision.
            if (_decision == null)
                return;
            MessageBox.Show(ProposeCounterOffer(_decision)
                ? "Das Gegenangebot über " + ((int)_decision.DownrankPrice).ToString("0.00") + " € wurde gesendet."
                : "Das Gegenangebot konnte nicht gesendet werden.");
            // Disabled after any attempt, successful or not, so the same decision is not sent
            // twice from this button.
            button_SendCounterOffer.Enabled = false;
        }

        /// <summary>
        /// Sends the counter offer of a decision to Back Market: the price of the real grade, the reason
        /// codes of the device's catalog items (CatalogPicker, CounterOfferReasonsCatalog) and the photos
        /// of the workflow; then records the new price and the history entry "Gegenangebot gestellt".
        /// </summary>
        public static bool ProposeCounterOffer(CounterOfferDecision decision)
        {
            // The device is looked up by repair id, and its catalog items supply both the comment
            // text and the reason codes.
            DBManager dbManager = new DBManager();
            Device device = new DeviceService(dbManager).GetDeviceByRepairId(decision.RepairId);
            List<string> items = new CatalogPicker().GetCatalogItems(device);
            List<string> reasons = new List<string>();
            foreach (string item in items)
            {
                try
                {
                    reasons.Add(CounterOfferReasonsCatalog.GetIdentifier(item, device.Model, device.Brand, device.IMEI));
                }
                catch (ArgumentException)
                {
                    // "Technischer Defekt" has no code of its own; the defects themselves are in the list.
                }
            }

            // The price is the downrank price cut to whole euros by the int cast, so 187.90 gives
            // 187; the same value is stored as CounterOfferPrice below. Duplicate reason codes are
            // sent once. The photos come from DataCollection, that is from the reasons of the
            // device checked last in this workflow.
            CounterOfferRequest request = new CounterOfferRequest
            {
                Price = (int)decision.DownrankPrice,
                Comment = string.Join(", ", items),
                Reasons = reasons.Distinct().ToList(),
                Files = DataCollection.CounterOfferReasons.Where(r => r.ImageData != null).Select(r => r.ImageData).ToList()
            };
            // The database changes run only after the offer was sent. A failed call returns false
            // and leaves price and history untouched.
            if (!new BackMarketAPIHandler().MakeCounterOffer(decision.OrderId, request))
                return false;

            BuyBackOrderService buyBackOrderService = new BuyBackOrderService(dbManager);
            BuyBackOrderOwnSystem buyBackOrder = buyBackOrderService.GetBuyBackOrderByOrderId(decision.OrderId);
            buyBackOrder.CounterOfferPrice = request.Price;
            buyBackOrderService.UpdateBuyBackOrder(buyBackOrder);
            // The history entry is recorded under UserFileManagement.CurrentUser, the user set at
            // sign-in.
            new RepairOrderHistoryService(dbManager).CreateRepairOrderHistory(new RepairOrderHistory
            {
                RepairNumber = decision.RepairId,
                Event = RepairStates.CounterOfferProposed.Value,
                MadeByUser = UserFileManagement.CurrentUser,
                Time = DateTime.Now
            });
            return true;
        }
    }
}
