/*
 * Data holder for one parking area (id, name, parent id and remaining places), filled by
 * ScreenManager.GetParkAreaPlace.
 */
namespace PartialViewGuideDisplayScreen.Model
{
    public class AreaPlace
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ParentId { get; set; }

        public int RemainParkingPlace { get; set; }
    }
}
