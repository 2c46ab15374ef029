public delegate void InventorySlotChangedDelegate(int begin, int end);
