/*
 * File bytes with a name, a time and the owner's id in RefrenceId. Id has no default.
 */
namespace EntityLayer
{
    public class ImageModel
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public DateTime CreatedTime { get; set; }
        public string RefrenceId { get; set; }
    }
}
