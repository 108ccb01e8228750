namespace Foundation.Cloud
{
    //
    // Summary:
    //     Sets what kind of access user should be able to modify asset
    public enum StorageACL
    {
        //
        // Summary:
        //     Everyone can modify asset ACL
        Public = 0,
        //
        // Summary:
        //     Only user who created this asset can modify ACL
        User = 1,
        /// <summary>
        /// Explicit numbers keep each member's value fixed if members are reordered.
        /// </summary>
        Admin = 2
    }
}
