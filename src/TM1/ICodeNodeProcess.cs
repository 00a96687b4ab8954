/*
 * Contract for handling one CodeNode against a target xObject.
 */
namespace TM1
{
    public interface ICodeNodeProcess
    {
        void ProcessNode(CodeNode Node, RalroRex.xObject Target);
    }
}
