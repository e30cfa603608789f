using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowListsThePortsFound()
        {
            using (var ui = new Ui("COM1 COM3 COM7"))
            {
                Assert.True(ui.Form.Visible);
                foreach (string box in new[] { "comboBox_Connect", "comboBox_Connect2", "comboBox_Connect3", "comboBox_Connect4" })
                {
                    var items = ui.Get<ComboBox>(box).Items;
                    Assert.Equal(SerialPort.GetPortNames(), new[] { items[0], items[1], items[2] });
                    Assert.Equal(3, items.Count);
                }
            }
        }
    }
}
