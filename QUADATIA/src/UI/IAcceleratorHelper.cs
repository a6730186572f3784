/*
 * Declares one parameterless method that implementers use to return accelerator help as a string.
 */
namespace QUADATIA.UI
{
    /// <summary>
    /// 快捷键帮助接口。
    /// </summary>
    public interface IAcceleratorHelper
    {
        string GetAcceleratorHelpText();
    }
}
