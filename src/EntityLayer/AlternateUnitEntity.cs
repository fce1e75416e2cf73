/*
 * A named unit linked to a parent unit by ParentUnitId; Id starts as a new GUID string.
 */
namespace EntityLayer
{
    public class AlternateUnitEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; }
        public string ParentUnitId { get; set; }
    }
}
