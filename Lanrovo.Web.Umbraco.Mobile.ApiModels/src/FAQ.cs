/*
 * One question-and-answer pair, held as two plain strings.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Faq
    {
        public string Question { get; set; }

        public string Answer { get; set; }
    }
}
