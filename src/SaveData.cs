/// <summary>
/// Serializable save record that adds no fields of its own to BaseSaveData.
/// </summary>
[System.Serializable]
public class SaveData : BaseSaveData {
}
