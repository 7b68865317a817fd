/// <summary>
/// Base of the classes that save one part of the game's state: they read and write it through
/// DataUtility, the game's save layer.
/// </summary>
[System.Serializable]
public class DataHandlerBase
{
    public DataHandlerBase()
    {
    }

    protected DataSaveUtility DataUtility { get { return DataSaveUtility.Instance; } }
}
