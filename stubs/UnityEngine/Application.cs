// Stand-in for UnityEngine.Application: there is no browser here, so an opened address is printed.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url) => System.Console.WriteLine("Open URL: " + url);
    }
}
