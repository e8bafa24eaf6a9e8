namespace Priteza.UpdateService
{
    /// <summary>
    /// Enumerator represents the users roles.
    /// </summary>
    public enum UserRoles
    {
        /// <summary>
        /// The user is partner( product mush be ordered without distributor name).
        /// </summary>
        Restricted_Partner = 5,

        /// <summary>
        /// The user is partner.
        /// </summary>
        Partner = 6,

        /// <summary>
        /// User is customer.
        /// </summary>
        Customer = 10,

        /// <summary>
        /// User is demo customer. His updates are availabe approximately after a month.
        /// </summary>
        Demo_Customer = 15,

        /// <summary>
        /// User with this role cannot access to InternetUpdate, he can explore the contents of the server ( doll).
        /// </summary>
        Portal_User = 11,

        /// <summary>
        /// User with this role can access to any update without restriction.
        /// </summary>
        Tester = 20,

        /// <summary>
        /// Declaration order does not follow the numbers (Portal_User 11 comes after Demo_Customer
        /// 15), so compare roles by value, not by position.
        /// </summary>
        Integrator = 30,

        Developer = 35,

        Support = 36,

        Admin = 40,

        Seller = 50,

        Customer_Admin = 60,

        /// <summary>
        /// Highest value; the gaps between values leave room for new roles without changing stored
        /// numbers.
        /// </summary>
        Seller_Admin = 70
    }
}
