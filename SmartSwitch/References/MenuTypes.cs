/*
 * Names two menu presentation kinds, Text and Image.
 */
namespace SmartSwitch.References
{
    public enum MenuTypes { Text, Image }
}
