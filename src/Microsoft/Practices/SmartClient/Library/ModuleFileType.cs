namespace Microsoft.Practices.SmartClient.Library
{
    /// <summary>
    /// Which file of a module an entry points at: the assembly to load or the file to deploy.
    /// </summary>
    public enum ModuleFileType
    {
        Assembly,
        Deployment
    }
}
