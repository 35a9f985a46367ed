// Stands in for WPF's System.Windows.SystemParameters (PresentationFramework does not exist under Mono).
namespace System.Windows
{
    public static class SystemParameters
    {
        public static bool IsTabletPC => false;
    }
}
