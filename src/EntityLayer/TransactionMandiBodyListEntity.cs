/*
 * Pairs one transaction line with its product so both can be passed as one item. The constructor
 * sets both, and the example passes a null product.
 */
namespace EntityLayer
{
    public class TransactionMandiBodyListEntity
    {
        public TransactionMandiBodyListEntity(TransactionBodyEntity body, ProductEntity product)
        {
            Body = body;
            Product = product;
        }

        public TransactionBodyEntity Body { get; set; }
        public ProductEntity Product { get; set; }
    }
}
