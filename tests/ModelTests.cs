/*
 * Checks that the view models turn stored numbers into list positions and display text, and that
 * setting one property raises change notifications for the properties derived from it. Models are
 * built directly with no database or console.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using PartialViewGuideDisplayScreen.Model;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void GridModelChoicesKeepValueIndexAndText()
        {
            // ParkPlaceConfig 1 and ContentType 100 each map to list position 1, so the stored
            // value is not the index.
            GridModel row = new GridModel { ParkPlaceConfig = 1, ContentType = 100, ExtendText = "B区" };
            Assert.Equal(1, row.ParkPlaceConfigIndex);
            Assert.Equal("否", row.ParkPlaceConfigText);
            Assert.Equal(1, row.ContentTypeIndex);
            Assert.Equal("自定义", row.ContentTypeText);
            Assert.Equal("B区", row.ExtendText);

            // ExtendIndex is the position of ExtendText in ExtendList and works both ways: "B区"
            // gives 1, and index 0 sets the text to "A区".
            row.ExtendList = new ObservableCollection<string> { "A区", "B区" };
            row.ExtendText = "B区";
            Assert.Equal(1, row.ExtendIndex);
            row.ExtendIndex = 0;
            Assert.Equal("A区", row.ExtendText);
        }

        [Fact]
        public void Led5E2GridModelAlignmentHasItsOwnOrder()
        {
            Led5E2GridModel row = new Led5E2GridModel();
            List<string> heard = new List<string>();
            ((INotifyPropertyChanged)row).PropertyChanged += (sender, e) => heard.Add(e.PropertyName);

            // Alignment 1 yields text "是" while ParkPlaceConfig 1 yields "否", so each choice list
            // keeps its own order.
            row.Alignment = 1;
            row.ContentType = 100;

            Assert.Equal(1, row.AlignmentIndex);
            Assert.Equal("是", row.AlignmentText);
            Assert.Contains("Alignment", heard);
            Assert.Contains("ContentType", heard);
        }

        [Fact]
        public void Led5E2CommonModelFollowsItsClassName()
        {
            Led5E2CommonModel model = new Led5E2CommonModel();
            List<string> heard = new List<string>();
            ((INotifyPropertyChanged)model).PropertyChanged += (sender, e) => heard.Add(e.PropertyName);

            // ControlType is derived from ClassName ("LedBX6E1XP" becomes "BX_6E1XP"), and the
            // change event fires for both names.
            model.ClassName = "LedBX6E1XP";
            model.BaseColor = 4;

            Assert.Equal("BX_6E1XP", model.ControlType);
            Assert.Contains("ClassName", heard);
            Assert.Contains("ControlType", heard);
            Assert.Equal("全彩", model.BaseColorText);
        }
    }
}
