/*
 * Loads the inventory scene and checks equipping: items given by id at start with their models
 * under the point objects, an unknown id skipped, a random item landing in exactly one slot on a
 * click, and items moved between equipment and storage slots through UIItemSlot.heldItem.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : SceneTest
{
	static InvEquipment Equipment { get { return Named ("Character").GetComponent<InvEquipment> (); } }
	/// <summary>
	/// The three tested slots; each point object is named point plus the slot's enum name, such as
	/// pointWeapon.
	/// </summary>
	static readonly InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body };

	[Fact]
	public void ItemsAreEquippedByIdAtStartWithTheirModels ()
	{
		Scenes.Load ("inventory");
		InvGameItem sword = Equipment.GetItem (InvBaseItem.Slot.Weapon);
		Assert.Equal ("Sword", sword.baseItem.name);
		Assert.InRange (sword.itemLevel, 1, 5);
		Assert.Equal ("Shield", Equipment.GetItem (InvBaseItem.Slot.Shield).baseItem.name);
		Assert.Null (Equipment.GetItem (InvBaseItem.Slot.Body));
		Assert.Equal ("Sword model(Clone)", Named ("pointWeapon").transform.GetChild (0).gameObject.name);
		Assert.Equal ("Shield model(Clone)", Named ("pointShield").transform.GetChild (0).gameObject.name);
		// The EquipItems component is expected to be gone once its items are equipped.
		Assert.Null (Named ("Character").GetComponent<EquipItems> ());
	}

	[Fact]
	public void AnUnknownIdIsSkippedAndTheOthersEquipped ()
	{
		Scenes.Load ("inventory");
		GameObject other = new GameObject ("other");
		other.AddComponent<EquipItems> ().itemIDs = new int[] { 9, 2 };
		// One step lets the new EquipItems run: id 9 matches no item and is skipped, id 2 puts
		// Armor in the body slot, and the object gains an InvEquipment.
		EngineHost.Step (1f / 30);
		InvEquipment equipment = other.GetComponent<InvEquipment> ();
		Assert.Equal ("Armor", equipment.GetItem (InvBaseItem.Slot.Body).baseItem.name);
		Assert.Null (equipment.GetItem (InvBaseItem.Slot.Weapon));
	}

	[Fact]
	public void AClickEquipsARandomItemInItsSlot ()
	{
		Scenes.Load ("inventory");
		InvGameItem[] before = new InvGameItem[3];
		for (int i = 0; i < 3; i++) before[i] = Equipment.GetItem (slots[i]);
		Click ("btnRandom");
		EngineHost.Step (1f / 30);
		int changed = 0;
		for (int i = 0; i < 3; i++) {
			InvGameItem item = Equipment.GetItem (slots[i]);
			// A reference comparison, so only the slot that got a new item is checked, and exactly
			// one must change.
			if (item == before[i]) continue;
			changed++;
			Assert.Equal (slots[i], item.baseItem.slot);
			Assert.InRange (item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel);
			if (item.baseItem.attachment != null)
				Assert.Equal (item.baseItem.attachment.name + "(Clone)", Named ("point" + slots[i]).transform.GetChild (0).gameObject.name);
		}
		Assert.Equal (1, changed);
	}

	[Fact]
	public void EquipmentAndStorageSlotsSwapTheHeldItem ()
	{
		Scenes.Load ("inventory");
		UIItemStorage storage = Named ("Storage").GetComponent<UIItemStorage> ();
		InvGameItem sword = Equipment.GetItem (InvBaseItem.Slot.Weapon), shield = Equipment.GetItem (InvBaseItem.Slot.Shield);
		// Clicking a filled equipment slot lifts its item into heldItem and empties the slot.
		Click ("slotWeapon");
		Assert.Same (sword, UIItemSlot.heldItem);
		Assert.Null (Equipment.GetItem (InvBaseItem.Slot.Weapon));
		// An equipment slot hands an item of another slot back.
		Click ("slotBody");
		Assert.Same (sword, UIItemSlot.heldItem);
		Assert.Null (Equipment.GetItem (InvBaseItem.Slot.Body));
		EngineHost.Step (1f / 30);
		// After a step neither point keeps a model, since the sword is held and the body slot
		// stays empty.
		Assert.Equal (0, Named ("pointWeapon").transform.childCount);
		Assert.Equal (0, Named ("pointBody").transform.childCount);
		Click ("storage0");
		Assert.Null (UIItemSlot.heldItem);
		Assert.Same (sword, storage.GetItem (0));
		Click ("slotShield");
		// A held item dropped on a filled storage slot swaps with the item there.
		Click ("storage0");
		Assert.Same (shield, storage.GetItem (0));
		Assert.Same (sword, UIItemSlot.heldItem);
		Click ("slotWeapon");
		Assert.Same (sword, Equipment.GetItem (InvBaseItem.Slot.Weapon));
		Assert.Null (UIItemSlot.heldItem);
	}
}
