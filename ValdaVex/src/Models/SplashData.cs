/*
 * A status flag with a string payload.
 */
namespace ValdaVex.Models
{
    public class SplashData
    {
        public bool status { get; set; }
        public string payload { get; set; }
    }
}
