/*
 * Hands customer support note operations to CustomerSupportNoteDataService, which is created on
 * the caller's DBManager. Every method forwards one call without checks, caching or mapping, so
 * behavior on a missing id or empty result is whatever the data service does.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DBInteraction;
using EigenbelegToolAlpha.Models.CustomerSupport;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class CustomerSupportNoteService
    {
        private readonly CustomerSupportNoteDataService _dataService;
        private DBManager _dbManager;

        public CustomerSupportNoteService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new CustomerSupportNoteDataService(dbManager);
        }

        public CustomerSupportNote GetNoteById(int id)
        {
            return _dataService.GetNoteById(id);
        }

        public DataTable GetAllNotes()
        {
            return _dataService.GetAllNotes();
        }

        public List<CustomerSupportNote> GetAllNotesList()
        {
            return _dataService.GetAllNotesList();
        }

        /// <summary>
        /// The order id is a string here, while single notes are addressed by an int id.
        /// </summary>
        public DataTable GetNotesByOrderId(string orderId)
        {
            return _dataService.GetNotesByOrderId(orderId);
        }

        /// <summary>
        /// Same lookup as GetNotesByOrderId, returned as typed notes instead of a DataTable.
        /// </summary>
        public List<CustomerSupportNote> GetNotesByOrderIdList(string orderId)
        {
            return _dataService.GetNotesByOrderIdList(orderId);
        }

        /// <summary>
        /// Corresponds to CreateNote in the data service; the new id is not returned.
        /// </summary>
        public void AddNote(CustomerSupportNote note)
        {
            _dataService.CreateNote(note);
        }

        public void UpdateNote(CustomerSupportNote note)
        {
            _dataService.UpdateNote(note);
        }

        public void DeleteNote(int id)
        {
            _dataService.DeleteNote(id);
        }

        /// <summary>
        /// Lets a caller read an id after AddNote, which returns none.
        /// </summary>
        public int GetLastNoteId()
        {
            return _dataService.GetLastNoteId();
        }
    }
}
