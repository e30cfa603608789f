/*
 * Stops a running sensor capture when the Stop button is clicked and puts the form's controls back
 * into their idle state. The value of option picks which family of DataReceived handlers was
 * attached, and imus picks how many serial ports take part, counting up from _serialPort through
 * _serialPort4. For each active port the method waits for its input count to reach zero and
 * detaches its handler, then clears every active port's buffers, sends one command byte to each,
 * pauses 50 ms once and clears the buffers again before setting CaptureState to Finished. The same
 * block of button, group-box, graph and flag resets runs after the switch and again in the catch,
 * so the controls return to idle on both the normal and the failing path.
 */
namespace EntornoDesarrolloAlgoritmo
{
    using System;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Click handler for button_Stop, so it runs on the UI thread. Everything it does,
        /// including the busy-waits and the 50 ms sleep, blocks the form until it returns. It reads
        /// option and imus, uses the serial ports and DataReceived handlers attached elsewhere in
        /// the partial Form1 class, and leaves the form ready for button_STARTNEW or button_Save.
        /// Nothing is returned; the results are the detached handlers, the emptied port buffers,
        /// CaptureState and the enabled state of the controls.
        /// </summary>
        private void button_Stop_Click(object sender, EventArgs e)
        {
            // One-byte array reused for every write in every branch. Each branch stores 115 in it
            // just before writing, so every port and every mode receives the same single byte.
            Byte[] Buffer = new Byte[1];
            // The try covers every serial-port call in the switch together with the UI reset after
            // it. If any port call throws, the rest of that branch is skipped and the catch runs
            // its own copy of the reset.
            try
            {
                // option selects which set of capture handlers is detached, so it must hold the
                // same value it had when the capture was started. Removing a delegate that was
                // never attached changes nothing, and the handler that really is attached would
                // stay subscribed.
                switch (this.option)
                {
                    // Option 0 pairs port n with captureDataDigitalIMUn, for example _serialPort3
                    // with captureDataDigitalIMU3. Each imus branch handles ports 1 through imus
                    // and leaves any higher-numbered port untouched.
                    case 0:
                        {
                            // With one IMU only _serialPort is used; _serialPort2 to _serialPort4
                            // are not touched, so they need not be open or even created on this
                            // path.
                            if (imus == 1)
                            {
                                // Spins until the port reports no unread bytes. The wait comes
                                // before the handler is detached, so any reading that handler does
                                // still empties the queue. Once the handler is gone nothing in
                                // this method reads the port, and bytes that arrive later are
                                // dropped by the discards that follow.
                                do { } while (_serialPort.BytesToRead != 0);
                                // In C#, subtracting a newly built delegate removes an earlier
                                // subscription that has the same target and method. If no such
                                // subscription exists, the event is left unchanged and no
                                // exception is raised.
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU1);
                                // Clears both driver queues before the command byte is written.
                                // The write therefore goes out behind nothing left over from the
                                // capture, and any input still in the queue is dropped instead of
                                // waiting there for the next session.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                // Sets the byte that is sent as the stop command. The same value
                                // is used in all six option cases.
                                Buffer[0] = 115;
                                // Writes exactly one byte, starting at offset 0 of Buffer. This is
                                // a blocking SerialPort.Write and throws if the port is not open,
                                // which sends control to the catch.
                                this._serialPort.Write(Buffer, 0, 1);
                                // Blocks the UI thread for 50 ms after the command is sent. Bytes
                                // the device sends during this window land in the input queue, and
                                // the discard that follows throws them away.
                                System.Threading.Thread.Sleep(50);
                                // Second clearing of both queues. With no handler attached, input
                                // that arrived during the pause would otherwise stay buffered on
                                // the port until it is next read or discarded.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                // CaptureState is set only at the end of a branch that ran without
                                // throwing. An imus outside 1 to 4 skips every branch, so the
                                // state is left as it was, while the UI reset after the switch
                                // still runs.
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 2)
                            {
                                // Two IMUs: the ports are drained and detached one after another,
                                // so the wait on _serialPort2 starts only after _serialPort's wait
                                // has finished and its handler has been removed.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU1);
                                // While this loop waits on the second port, _serialPort is already
                                // detached. Any bytes it receives in the meantime pile up in its
                                // queue until the DiscardInBuffer call below clears them.
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU2);
                                // All active ports are cleared before any command byte is written,
                                // so none of the writes follows stale output on any port.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                Buffer[0] = 115;
                                // The two writes run back to back with no delay between them, so
                                // both devices get the command within the time of two one-byte
                                // writes.
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                // A single 50 ms pause serves both ports because it comes after
                                // both writes; the total pause does not grow with the number of
                                // IMUs.
                                System.Threading.Thread.Sleep(50);
                                // Post-pause clearing for each port in turn, as in the single-port
                                // branch, so neither port keeps input received after its handler
                                // was removed.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                // Set only after all four queues of both ports have been cleared
                                // without error.
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 3)
                            {
                                // Three IMUs: ports 1, 2 and 3 are drained and detached strictly
                                // in that order. If one of them keeps receiving faster than its
                                // handler reads, the loops for the ports after it cannot start.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU2);
                                // The third port's wait runs while ports 1 and 2 are already
                                // detached, so only its own handler can still be draining its
                                // queue.
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU3);
                                // Six discard calls cover the three active ports' input and output
                                // queues; _serialPort4 is not touched in this branch.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                // The same one-byte buffer is written three times; Write copies
                                // from it on each call and Buffer itself is not changed.
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                // Example of the timing: three writes followed by one 50 ms sleep,
                                // so the UI thread blocks for about 50 ms plus the write times,
                                // not 150 ms.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                // Every imus branch ends with this same assignment, so
                                // CaptureState goes to Finished exactly when one of the four
                                // branches completes.
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 4)
                            {
                                // Four IMUs, the largest count handled here. The wait-then-detach
                                // pairs run for _serialPort, _serialPort2, _serialPort3 and
                                // _serialPort4 in that order.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU3);
                                // Last drain loop. When it exits, all four Digital handlers except
                                // the fourth have already been removed, and the fourth is removed
                                // on the next line.
                                do { } while (_serialPort4.BytesToRead != 0);
                                this._serialPort4.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataDigitalIMU4);
                                // Eight discard calls, two per port, clear every queue before any
                                // command goes out.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                // Worked trace for imus 4: four writes of the single byte 115,
                                // then one 50 ms pause, then eight more discards, then Finished.
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                this._serialPort4.Write(Buffer, 0, 1);
                                // One shared pause after all four writes, as in the smaller
                                // branches.
                                System.Threading.Thread.Sleep(50);
                                // The second round of discards, for all four ports, mirrors the
                                // first and runs in the same port order.
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            // Reached after any imus branch, or directly when imus is outside 1 to
                            // 4; in that case nothing on any port is changed.
                            break;
                        }
                    // Option 1 follows the same sequence, but detaches captureDataFisicosIMU1 to
                    // captureDataFisicosIMU4 instead of the Digital handlers. Only the handler
                    // names differ from case 0.
                    case 1:
                        {
                            if (imus == 1)
                            {
                                do { } while (_serialPort.BytesToRead != 0);
                                // Removes captureDataFisicosIMU1 from _serialPort. If the capture
                                // had been started with a different option, this leaves that
                                // option's handler attached.
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU1);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 2)
                            {
                                // Two-port Fisicos branch: the same drain, detach, discard, write,
                                // sleep and discard order as case 0's two-port branch, using
                                // captureDataFisicosIMU1 and captureDataFisicosIMU2.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU2);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                Buffer[0] = 115;
                                // Both ports receive byte 115, then the single pause follows.
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 3)
                            {
                                // Three-port Fisicos branch; port n is paired with
                                // captureDataFisicosIMUn.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU3);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                // Reached only if none of the three-port calls above threw.
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 4)
                            {
                                // Four-port Fisicos branch covering all four ports and all four
                                // Fisicos handlers.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU3);
                                do { } while (_serialPort4.BytesToRead != 0);
                                this._serialPort4.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataFisicosIMU4);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                // The command byte is set again inside each branch, so every path
                                // writes 115 regardless of which branch runs.
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                this._serialPort4.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            // Ends case 1. An imus outside 1 to 4 skips all four branches and
                            // lands here with no port calls.
                            break;
                        }
                    // Option 2 detaches the captureDataAlgoritmoTIMU handlers. These are separate
                    // methods from the captureDataAlgoritmoIMU handlers used by option 3, so the
                    // two values cannot be swapped when stopping.
                    case 2:
                        {
                            if (imus == 1)
                            {
                                do { } while (_serialPort.BytesToRead != 0);
                                // Detaches captureDataAlgoritmoTIMU1 from the primary port after
                                // its input count has reached zero.
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU1);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 2)
                            {
                                // Two-port AlgoritmoT branch: port 1 is drained and detached
                                // first, then port 2 with captureDataAlgoritmoTIMU2.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU2);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                // One 50 ms pause after both writes, before the final discards.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 3)
                            {
                                // Three-port AlgoritmoT branch, handling ports 1 to 3 in order.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU3);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                // Single pause for all three ports.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 4)
                            {
                                // Four-port AlgoritmoT branch. Each of the four waits has to
                                // finish before the next port is looked at.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU3);
                                do { } while (_serialPort4.BytesToRead != 0);
                                this._serialPort4.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoTIMU4);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                // The byte is stored once and then written to each of the four
                                // ports.
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                this._serialPort4.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                // Finished is recorded only after all four ports' post-pause
                                // discards.
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            break;
                        }
                    // Option 3 uses the captureDataAlgoritmoIMU handler family, the one without
                    // the T, and otherwise repeats the same per-port stop sequence.
                    case 3:
                        {
                            if (imus == 1)
                            {
                                do { } while (_serialPort.BytesToRead != 0);
                                // Pairs _serialPort with captureDataAlgoritmoIMU1.
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU1);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 2)
                            {
                                // Two-port Algoritmo branch; detaching runs in the same port order
                                // as the draining.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU2);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 3)
                            {
                                // Three-port Algoritmo branch. _serialPort3 is detached from
                                // captureDataAlgoritmoIMU3 after its own wait.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU3);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                // One shared pause after the three writes.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 4)
                            {
                                // Four-port Algoritmo branch for the largest imus value this
                                // method handles.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU3);
                                do { } while (_serialPort4.BytesToRead != 0);
                                this._serialPort4.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataAlgoritmoIMU4);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                this._serialPort4.Write(Buffer, 0, 1);
                                // Pause after all four writes; the UI thread stays blocked for its
                                // whole length.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            // End of case 3.
                            break;
                        }
                    // Option 4 detaches the captureDataCuaternioIMU handlers; the sequence on each
                    // port is unchanged.
                    case 4:
                        {
                            if (imus == 1)
                            {
                                do { } while (_serialPort.BytesToRead != 0);
                                // Removes captureDataCuaternioIMU1 from the primary port.
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU1);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 2)
                            {
                                // Two-port Cuaternio branch. _serialPort2 is drained only after
                                // _serialPort has been detached.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU2);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                // A single pause covers both ports.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 3)
                            {
                                // Three-port Cuaternio branch, ports 1 to 3.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU3);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                // One 50 ms pause for the three ports.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 4)
                            {
                                // Four-port Cuaternio branch, handling every port and every
                                // Cuaternio handler.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU3);
                                do { } while (_serialPort4.BytesToRead != 0);
                                this._serialPort4.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioIMU4);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                this._serialPort4.Write(Buffer, 0, 1);
                                // Shared pause after the four writes.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            // End of case 4.
                            break;
                        }
                    // Option 5 detaches the captureDataCuaternioFIMU handlers. These differ from
                    // option 4's set, so option 5 must match the mode the capture was started in.
                    case 5:
                        {
                            if (imus == 1)
                            {
                                do { } while (_serialPort.BytesToRead != 0);
                                // Removes captureDataCuaternioFIMU1 from the primary port.
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU1);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 2)
                            {
                                // Two-port CuaternioF branch, in the same order as the other
                                // two-port branches.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU2);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 3)
                            {
                                // Three-port CuaternioF branch.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU3);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                // Single pause after the three writes.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            else if (this.imus == 4)
                            {
                                // Four-port CuaternioF branch, the last port-handling block in the
                                // switch.
                                do { } while (_serialPort.BytesToRead != 0);
                                this._serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU1);
                                do { } while (_serialPort2.BytesToRead != 0);
                                this._serialPort2.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU2);
                                do { } while (_serialPort3.BytesToRead != 0);
                                this._serialPort3.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU3);
                                do { } while (_serialPort4.BytesToRead != 0);
                                this._serialPort4.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.captureDataCuaternioFIMU4);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                Buffer[0] = 115;
                                this._serialPort.Write(Buffer, 0, 1);
                                this._serialPort2.Write(Buffer, 0, 1);
                                this._serialPort3.Write(Buffer, 0, 1);
                                this._serialPort4.Write(Buffer, 0, 1);
                                // One pause for all four ports.
                                System.Threading.Thread.Sleep(50);
                                this._serialPort.DiscardInBuffer();
                                this._serialPort.DiscardOutBuffer();
                                this._serialPort2.DiscardInBuffer();
                                this._serialPort2.DiscardOutBuffer();
                                this._serialPort3.DiscardInBuffer();
                                this._serialPort3.DiscardOutBuffer();
                                this._serialPort4.DiscardInBuffer();
                                this._serialPort4.DiscardOutBuffer();
                                // Last Finished assignment inside the switch.
                                this.CaptureState = CAPTURE_STATE.Finished;
                            }
                            break;
                        }
                    // Any option other than 0 to 5 touches no port and leaves CaptureState
                    // unchanged; execution still falls through to the UI reset below.
                    default:
                        break;
                }

                // Idle-state reset of the controls: the groupBox2 controls become usable again,
                // Stop is disabled so it cannot be pressed twice, and new-capture and save are
                // offered. This runs even when no switch branch matched.
                this.groupBox2.Enabled = true;
                this.button_Stop.Enabled = false;
                this.button_STARTNEW.Enabled = true;
                this.button_Save.Enabled = true;
                // groupBox4 is enabled only when exactly one IMU was used; for two to four IMUs it
                // stays disabled.
                if (this.imus == 1)
                {
                    this.groupBox4.Enabled = true;
                }
                else
                {
                    this.groupBox4.Enabled = false;
                }
                // Moves keyboard focus to the new-capture button, which was just enabled; focusing
                // a disabled control would not take effect.
                this.button_STARTNEW.Focus();
                // AxisChange recomputes each graph's axis ranges from its current data, while
                // Invalidate only schedules a repaint. The repaint happens after this handler
                // returns, so it uses the new axes even though Invalidate is called first.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
                // Clears all five flags so the next capture starts with every one of them false.
                this.ALINEAR = false;
                this.ALINEANDO = false;
                this.ALINEANDO2 = false;
                this.ALINEANDO3 = false;
                this.ALINEANDO4 = false;
            }
            catch
            {
                // Any exception from a port call, such as writing to a closed port, lands here.
                // The message box blocks until it is dismissed, and the rest of the reset runs
                // after that. The catch does not detach handlers or clear buffers.
                MessageBox.Show("ERROR");
                // Unlike the try path, this sets Finished no matter which option or imus value was
                // active.
                this.CaptureState = CAPTURE_STATE.Finished;
                // Same control reset as the try path, so the form returns to the same idle layout
                // after a failure.
                this.groupBox2.Enabled = true;
                this.button_Stop.Enabled = false;
                this.button_STARTNEW.Enabled = true;
                this.button_Save.Enabled = true;
                // The same one-IMU rule for groupBox4 as on the normal path.
                if (this.imus == 1)
                {
                    this.groupBox4.Enabled = true;
                }
                else
                {
                    this.groupBox4.Enabled = false;
                }
                // Focus goes back to the new-capture button, as on the normal path.
                this.button_STARTNEW.Focus();
                // The graphs get the same axis recalculation and repaint request as on the normal
                // path, whatever data they held when the failure happened.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
                // The five flags are cleared on the failure path too, so no flag set during the
                // capture survives into the next one.
                this.ALINEAR = false;
                this.ALINEANDO = false;
                this.ALINEANDO2 = false;
                this.ALINEANDO3 = false;
                this.ALINEANDO4 = false;
            }
        }
    }
}
