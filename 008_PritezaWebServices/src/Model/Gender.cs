/*
 * Values are numbered implicitly, Male as 0 and Female as 1, so reordering the members changes
 * their numbers.
 */
namespace Priteza.Web.Services.Model
{
    public enum Gender: int
    {
        Male,
        Female
    }
}
