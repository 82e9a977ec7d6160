/*
 * Declares Result as a class with no members in the Yue3.Model.Result namespace.
 */
namespace Yue3.Model.Result
{
    public class Result
    {
    }
}
