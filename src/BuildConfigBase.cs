/// <summary>
/// Abstract base for a config object returning string values by key.
/// </summary>
public abstract class BuildConfigBase
{
    protected BuildConfigBase _instance = null;
    public abstract BuildConfigBase Instance {get;}
    public abstract string GetData(string key);
}
