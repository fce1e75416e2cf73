/*
 * A named unit, such as "kg" in the tests; Id starts as a new GUID string.
 */
namespace EntityLayer.TableEntity
{
    public class UnitEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; }
    }
}
