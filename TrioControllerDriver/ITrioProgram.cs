/*
 * Contract for a controller program with an ID, address and name that can be run and stopped,
 * raises a completion event, and turns error codes into text.
 */
using ZalraRex;

namespace TrioControllerDriver
{
    public interface ITrioProgram
    {
        int ID { get;}
        int Address {get;}
        string Name { get;}
        event MotionCompleteEventHandler ProgramCompleteEvent;
        void NewCompleteEvent(bool IsError);
        void NewCompleteEvent(int Error);
        void Run();
        string LookupErrorCode(int ErrorCode);
        void Stop();
        
    }
}
