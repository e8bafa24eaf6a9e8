/*
 * Plain property classes for one article record: an Article with country and id, a name,
 * description, brand, collection, size and amount, and a Magnitude of three Quantity values that
 * each pair a unit string with a float value. Links holds three link strings.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Output.Dalvaza
{
    public class Article
    {
        public string country { get; set; }
        public string id { get; set; }
    }

    public class Magnitude
    {
        public Quantity length { get; set; }
        public Quantity height { get; set; }
        public Quantity width { get; set; }
    }

    public class Links
    {
        public string ar { get; set; }
        public string panorama { get; set; }
        public string projectmodel3d { get; set; }
    }

    public class Quantity
    {
        public string unit {get; set; }
        public float value { get; set; }
    }

    public class DalvazaArticle
    {
        /// <summary>
        /// Only Article and Magnitude are created here. The three Quantity values inside Magnitude
        /// stay null until they are assigned.
        /// </summary>
        public DalvazaArticle()
        {
            this.article = new Article();
            this.magnitude = new Magnitude();
        }

        public Article article { get; set; }
        public float amount { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string brand { get; set; }
        public string collection { get; set; }
        public string size { get; set; }
        public Magnitude magnitude { get; set; }
    }
}
