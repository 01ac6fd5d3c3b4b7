// Replacement for the NGUI inventory example's data and slots (InvBaseItem, InvGameItem, InvDatabase,
// InvEquipment, UIItemStorage, UIItemSlot), written from their callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body }

	public string name;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Worn, Plain, Sturdy, Fine, Polished, Superior, Masterwork, Enchanted, Rare, Epic, Legendary }

	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

// An item's ID is its index in a database.
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem> ();

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase> (); } }

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			if (id >= 0 && id < db.items.Count) return db.items[id];
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem> ();

	public void Equip (InvGameItem item) { Replace (item.baseItem.slot, item); }

	// Stores the item and returns the one it replaces; each attachment point below for that slot
	// shows the new item's model, or none. An item of another slot is handed back unchanged.
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem (slot);
		mItems[slot] = item;
		foreach (InvAttachmentPoint ap in gameObject.GetComponentsInChildren<InvAttachmentPoint> ())
			if (ap.slot == slot) ap.Attach (item != null ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue (slot, out item) ? item : null;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount;
	readonly List<InvGameItem> mItems = new List<InvGameItem> ();

	public InvGameItem GetItem (int slot) { return slot < mItems.Count ? mItems[slot] : null; }

	// Stores the item and returns the one it replaces; past maxItemCount the item is handed back.
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot >= maxItemCount) return item;
		while (mItems.Count <= slot) mItems.Add (null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	// The item held on the cursor.
	public static InvGameItem heldItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	// A click swaps the held item with the slot's.
	void OnClick () { heldItem = Replace (heldItem); }
}
