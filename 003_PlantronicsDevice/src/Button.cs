/*
 * Button codes that ButtonPressed handlers receive; the values cross COM, so they must match the
 * component's codes.
 */
namespace PlantronicsDevice {
    public enum Button {
        TALK_BUTTON = 0,
        VOLUME_UP_BUTTON = 1,
        VOLUME_UP_LONG_BUTTON = 2,
        VOLUME_DOWN_BUTTON = 3,
        VOLUME_DOWN_LONG_BUTTON = 4,
        MUTE_BUTTON = 5,
        MUTE_LONG_BUTTON = 6
    }
}
