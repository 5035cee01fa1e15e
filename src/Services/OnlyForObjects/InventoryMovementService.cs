/*
 * Passes inventory movement requests straight to an InventoryMovementDataService built over the
 * given DBManager, reading one movement by id, all movements, or storing a new one, without checks
 * or changes of its own.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class InventoryMovementService
    {
        private readonly InventoryMovementDataService _inventoryMovementDataService;
        DBManager _dBManager;

        public InventoryMovementService(DBManager dbManager)
        {
            _dBManager = dbManager;
            // The data service is created here, so every instance works through the same DBManager
            // it was given.
            _inventoryMovementDataService = new InventoryMovementDataService(dbManager);
        }

        public InventoryMovement GetInventoryMovementById(int movementId)
        {
            return _inventoryMovementDataService.GetInventoryMovementById(movementId);
        }

        public List<InventoryMovement> GetAllInventoryMovements()
        {
            return _inventoryMovementDataService.GetAllInventoryMovements();
        }

        public void AddInventoryMovement(InventoryMovement movement)
        {
            _inventoryMovementDataService.CreateInventoryMovement(movement);
        }
    }
}
