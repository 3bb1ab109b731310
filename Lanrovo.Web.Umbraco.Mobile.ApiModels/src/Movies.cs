using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Movies
    {
        public Movies()
        {
            MovieMetaDataList = new List<MovieMetaData>();
        }

        public List<MovieMetaData> MovieMetaDataList { get; set; }
    }
}
