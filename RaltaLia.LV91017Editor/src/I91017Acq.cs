/*
 * Declares a byte-level acquisition channel: initialize, finalize, write, and read, optionally
 * with a wait.
 */
using RaltaLia;
namespace RaltaLia.LV91017Editor
{
    public interface I91017Acq
    {
        void InitializeAcq();
        void FinalizeAcq();
        void Write(byte[] data);
        byte[] Read();
        byte[] Read(int wait);
    }
}
