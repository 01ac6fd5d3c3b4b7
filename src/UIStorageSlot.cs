using UnityEngine;

/// <summary>
/// Inventory slot used to modify an item storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// With no storage set, the slot shows nothing, and Replace hands the given item back
	/// unchanged.
	/// </summary>
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Item that should be displayed in the slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Called when the item is replaced or removed.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
