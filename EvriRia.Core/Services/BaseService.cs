/*
 * Declares an empty abstract base class with no members or state.
 */
using System.Net.Http.Headers;
using System.Net.Http;
using ModernHttpClient;

namespace EvriRia.Core.Services
{
    public abstract class BaseService
    {


    }

}
