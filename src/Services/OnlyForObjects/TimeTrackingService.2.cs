/*
 * Keeps TimeTracking entries through a TimeTrackingDataService built from the given DBManager. It
 * supports listing, adding, and deleting by int id, but has no single-record lookup or update.
 */
using System.Collections.Generic;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class TimeTrackingService
    {
		private readonly TimeTrackingDataService _timeTrackingDataService;
		private readonly DBManager _dbManager;
		public TimeTrackingService(DBManager dbManager)
		{
			_dbManager = dbManager;
			_timeTrackingDataService = new TimeTrackingDataService(dbManager);
		}

		public List<TimeTracking> GetAllTimeTrackings()
		{
			return _timeTrackingDataService.GetAllTimeTrackings();
		}

		/// <summary>
		/// Add maps to the data service's CreateTimeTracking. Because there is no update method, an
		/// entry can only be changed here by deleting it and adding it again.
		/// </summary>
		public void AddTimeTracking(TimeTracking timeTracking)
		{
			_timeTrackingDataService.CreateTimeTracking(timeTracking);
		}

		public void DeleteTimeTracking(int id)
		{
			_timeTrackingDataService.DeleteTimeTracking(id);
		}
	}
}
