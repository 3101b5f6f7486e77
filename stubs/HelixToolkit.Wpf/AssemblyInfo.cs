// Stands in for HelixToolkit.Wpf (own code written from the app's callers).
using System.Windows.Markup;

// Lets XAML map xmlns:helix="http://helix-toolkit.org/wpf" to this namespace.
[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]
