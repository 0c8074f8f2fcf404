// Stand-in for the Facebook SDK's graph request result (Facebook.Unity), as GL_FB's callers read it.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IGraphResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    public class GraphResult : IGraphResult
    {
        public GraphResult(Dictionary<string, object> resultDictionary)
        {
            ResultDictionary = resultDictionary;
        }

        public IDictionary<string, object> ResultDictionary { get; }
    }
}
