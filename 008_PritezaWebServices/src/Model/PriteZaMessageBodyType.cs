/*
 * Body kinds start at 1, so the enum's default value of 0 matches no member.
 */
namespace Priteza.Web.Services.Model
{
    public enum PriteZaMessageBodyType
    {
        Html = 1,
        Text = 2,
        Link = 3
    }
}
