/*
 * Plain data holder with one string per uploaded image slot (front, back, profile, signature,
 * thumbnail and others); it has no logic, so each value is whatever the reply carries.
 */
namespace ValdaVex.Models
{
    /// <summary>
    /// Names the server gave the uploaded document images.
    /// </summary>
    public class UploadDocResponse
    {
        public string document_image { get; set; }
        public string document_image_back { get; set; }
        public string document_image_front { get; set; }
        public string document_image_ghost_profile { get; set; }
        public string document_image_profile { get; set; }
        public string document_image_signature { get; set; }
        public string document_image_thumb { get; set; }
    }
}
