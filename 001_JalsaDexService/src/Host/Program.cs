/*
 * Process entry point: Main just returns the task of ApManager.ExecuteAsync.
 */
using JalsaDex.Service.Manager.WebAp;
using System.Threading.Tasks;

namespace JalsaDex.Service.Host
{
    internal static class Program
    {
        private static Task Main() => ApManager.ExecuteAsync();
    }
}
