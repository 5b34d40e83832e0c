// Stand-in for the Simple Disk Utils plugin: reads the real free space of the drive that holds persistentDataPath.
using System.IO;

namespace SimpleDiskUtils
{
    public class DiskUtils
    {
        /// <summary>Free space in megabytes on the drive of the app's data folder (one drive here, whatever the flag says).</summary>
        public static int CheckAvailableSpace(bool isExternalStorage)
        {
            string root = Path.GetPathRoot(Path.GetFullPath(UnityEngine.Application.persistentDataPath));
            long bytes = new DriveInfo(root).AvailableFreeSpace;
            return (int)(bytes / (1024 * 1024));
        }
    }
}
