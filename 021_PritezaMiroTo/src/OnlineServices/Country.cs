/*
 * Holds a country's identifier and title, and uses the title as its text form.
 */
namespace Priteza.MiroTo.OnlineServices
{
    class Country
    {
        public string CountryId { get; set; }
        public string Title { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
