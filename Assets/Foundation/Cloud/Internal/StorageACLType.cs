/*
 * Declares three access-level values for cloud storage, in this order.
 */
namespace Foundation.Cloud.Internal
{
    public enum StorageACLType
    {
        Public,
        User,
        Admin
    }
}
