/*
 * Defines the navigation entries and pairs each entry with its display title.
 */
namespace Gears.Models
{
    /// <summary>
    /// No explicit values are given, so Step_1 is 0, Step_11 is 10, Result is 11 and Contact_Us is
    /// 14.
    /// </summary>
    public enum MenuItemType
    {
        Step_1,
        Step_2,
        Step_3,
        Step_4,
        Step_5,
        Step_6,
        Step_7,
        Step_8,
        Step_9,
        Step_10,
        Step_11,
        Result,
        FAQs,
        About_Us,
        Contact_Us,
    }
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}
