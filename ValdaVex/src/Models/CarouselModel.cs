/*
 * Pairs a description text with an image string; the constructor sets both, and the public setters
 * allow later changes.
 */
namespace ValdaVex.Models
{
    public class CarouselModel
    {
        public string Description { get; set; }
        public string Image { get; set; }

        public CarouselModel(string description, string img)
        {
            Description = description;
            Image = img;
        }
    }
}
