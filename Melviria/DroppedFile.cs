/*
 * Holds one dropped item: its folder path with a trailing backslash or empty, its file name and
 * its text content.
 */
namespace Melviria
{
    public class DroppedFile
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }

        public DroppedFile(string path, string name, string content)
        {
            this.Path = path;
            this.Name = name;
            this.Content = content;
        }
    }
}
