using UnityEngine;

/// <summary>
/// This script is attached to a bone holding point on the character. Think of it as a bone holding a piece of equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the bone.
	/// If the prefab is null, the current child will be destroyed.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again keeps the existing child instead of making a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// The old child is always destroyed on change, so a null prefab simply clears the
			// bone.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform b = mChild.transform;
				b.parent = t;
				// Resetting the local transform after parenting puts the child exactly on the
				// bone, at unit local scale.
				b.localPosition = Vector3.zero;
				b.localRotation = Quaternion.identity;
				b.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
