/*
 * Service layer for work-time entries that forwards each read and write unchanged to a
 * WorkTimeDataService built from the supplied DBManager, adding no checks or logic of its own.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services
{
    public class WorkTimeService
    {
        private readonly WorkTimeDataService _workTimeDataService;
        private DBManager _dbManager;

        public WorkTimeService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // Every WorkTimeService gets its own data service, and both share the same DBManager.
            _workTimeDataService = new WorkTimeDataService(dbManager);
        }

        public WorkTime GetWorkTimeById(int workTimeId)
        {
            return _workTimeDataService.GetWorkTimeById(workTimeId);
        }

        public List<WorkTime> GetAllWorkTimes()
        {
            return _workTimeDataService.GetAllWorkTimes();
        }

        public void AddWorkTime(WorkTime workTime)
        {
            // Adding maps to the data service's CreateWorkTime.
            _workTimeDataService.CreateWorkTime(workTime);
        }

        public void UpdateWorkTime(WorkTime workTime)
        {
            _workTimeDataService.UpdateWorkTime(workTime);
        }

        public void DeleteWorkTime(int workTimeId)
        {
            _workTimeDataService.DeleteWorkTime(workTimeId);
        }
    }
}
