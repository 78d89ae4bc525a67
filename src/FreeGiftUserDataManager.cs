/*
 * Editor-creatable asset holding a FreeGiftUserData, read through Data and stored with SaveData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FreeGiftUserDataManager", menuName = "BBB/FreeGiftUserDataManager")]
public class FreeGiftUserDataManager : FENRADEX.Core.Architecture.WritableData.WritableScriptableObject<FreeGiftUserData>
{

}
