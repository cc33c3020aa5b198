[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class LocalizedStrings
{
  private static global::System.Resources.ResourceManager resourceMan;
  private static global::System.Globalization.CultureInfo resourceCulture;
  internal LocalizedStrings()
  {
  }
  internal static global::System.Resources.ResourceManager GetResourceManager()
  {
    if ((object.ReferenceEquals(resourceMan, null)))
    {
      global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringLookup.ta(1735215084), typeof(LocalizedStrings).Assembly);
      resourceMan = temp;
    }
    return resourceMan;
  }
  internal static global::System.Globalization.CultureInfo GetCulture()
  {
    return resourceCulture;
  }
  internal static void SetCulture(global::System.Globalization.CultureInfo value)
  {
    resourceCulture = value;
  }
}
