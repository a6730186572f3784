/*
 * Contract for custom output items: formats a value picked by index, using a precision string and
 * an AngleType.
 */
using System.Collections.Generic;
namespace QUADATIA.Data
{
    public interface ICustomOutPut
    {
        string GetString(int index, string precision, AngleType agType);
        List<string> InitialInPutList();
        string TagString { get; }
        List<int> IndexList { get; set; }
    }
}
