/*
 * Form for creating or editing one employee work-time entry, where a work-time id of 0 means
 * create and any other id loads that entry for editing. The constructor fills the employee list
 * before LoadData, so the stored employee name can be selected. The save button checks the inputs,
 * then adds or updates the entry through WorkTimeService and closes the form with DialogResult.OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;

namespace EigenbelegToolAlpha.UI.Dashboards
{
    public partial class CreateEditWorkTime : Form
    {
        private DBManager _dbManager;
        private WorkTimeService _workTimeService;
        private EmployeeService _employeeService;
        /// <summary>
        /// 0 marks a new entry, which SaveData adds; any other value makes SaveData update the row
        /// with this id.
        /// </summary>
        private int _workTimeId;

        public CreateEditWorkTime(int workTimeId = 0)
        {
            InitializeComponent();
            InitializeDateTimePickers();
            new NavBar(this);
            new UIHelper(this);
            _dbManager = new DBManager();
            _workTimeService = new WorkTimeService(_dbManager);
            _employeeService = new EmployeeService(_dbManager);
            _workTimeId = workTimeId;

            LoadPossibleEmployees();
            LoadData();
        }

        private void CreateEditWorkTime_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A custom format that includes the time, plus an up-down spinner, lets start and end be
        /// set to the minute instead of only the date.
        /// </summary>
        private void InitializeDateTimePickers()
        {
            dateTimePicker_startDate.Format = DateTimePickerFormat.Custom;
            dateTimePicker_startDate.CustomFormat = "dd.MM.yyyy HH:mm";
            dateTimePicker_startDate.ShowUpDown = true;

            dateTimePicker_endDate.Format = DateTimePickerFormat.Custom;
            dateTimePicker_endDate.CustomFormat = "dd.MM.yyyy HH:mm";
            dateTimePicker_endDate.ShowUpDown = true;
        }

        private void LoadPossibleEmployees()
        {
            var employees = _employeeService.GetAllEmployees();
            foreach (var employee in employees)
            {
                comboBox_employee.Items.Add(employee.Name);
            }
        }

        /// <summary>
        /// Setting Text on a DropDownList combo box only selects an item when a matching item
        /// exists, which is why the employees are loaded first.
        /// </summary>
        private void LoadData()
        {
            if (_workTimeId == 0)
                return;

            var workTime = _workTimeService.GetWorkTimeById(_workTimeId);
            var employee = _employeeService.GetEmployeeById(workTime.EmployeeId);

            comboBox_employee.Text = employee.Name;
            dateTimePicker_startDate.Value = workTime.StartTime;
            dateTimePicker_endDate.Value = workTime.EndTime;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// The employee is found again by a case-insensitive name match among all employees, so
        /// when two employees share a name the first match wins. End must be strictly later than
        /// start, so 08:00 to 08:00 is rejected.
        /// </summary>
        private void SaveData()
        {
            string selectedEmployeeName = comboBox_employee.Text;

            var selectedEmployee = _employeeService.GetAllEmployees()
                .FirstOrDefault(employee => employee.Name.Equals(selectedEmployeeName, StringComparison.OrdinalIgnoreCase));

            if (selectedEmployee == null)
            {
                MessageBox.Show("Bitte wählen Sie einen gültigen Mitarbeiter aus.");
                return;
            }

            DateTime start = dateTimePicker_startDate.Value;
            DateTime end = dateTimePicker_endDate.Value;
            
            if (end <= start)
            {
                MessageBox.Show("Die Endzeit muss später als die Startzeit liegen.");
                return;
            }

            var workTime = new Objects.WorkTime
            {
                EmployeeId = selectedEmployee.Id,
                StartTime = start,
                EndTime = end
            };

            if (_workTimeId == 0)
            {
                _workTimeService.AddWorkTime(workTime);
                MessageBox.Show("Arbeitszeit erfolgreich hinzugefügt.");
            }
            else
            {
                workTime.Id = _workTimeId;
                _workTimeService.UpdateWorkTime(workTime);
                MessageBox.Show("Arbeitszeit erfolgreich aktualisiert.");
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
