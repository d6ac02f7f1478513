/*
 * Holds an OAuth consumer key and its secret for the signing calls; the parameterless constructor
 * sets both to empty strings.
 */
namespace OAuth
{
    public class ClientInfomation
    {
        public string ConsumerKey { set; get; }
        public string ConsumerKeySecret { set; get; }

        public ClientInfomation()
        {
            this.ConsumerKey = "";
            this.ConsumerKeySecret = "";
        }
        public ClientInfomation(string consumerKey, string consumerKeySecret) {
            this.ConsumerKey = consumerKey;
            this.ConsumerKeySecret = consumerKeySecret;
        }
    }
}
