/*
 * Forwards customer support note operations one to one to a CustomerSupportNoteDataService that
 * shares the caller's DBManager. Reads come in two shapes, a DataTable or a list of
 * CustomerSupportNote objects, both for all notes and for the notes of one order. Writes pass the
 * note object or its id straight through.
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
            this._dbManager = dbManager;
            this._dataService = new CustomerSupportNoteDataService(dbManager);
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
        /// Order ids are strings here, unlike the int note id, and the value goes to the data
        /// service without trimming or checks.
        /// </summary>
        public DataTable GetNotesByOrderId(string orderId)
        {
            return _dataService.GetNotesByOrderId(orderId);
        }

        public List<CustomerSupportNote> GetNotesByOrderIdList(string orderId)
        {
            return _dataService.GetNotesByOrderIdList(orderId);
        }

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

        public int GetLastNoteId()
        {
            return _dataService.GetLastNoteId();
        }
    }
}
