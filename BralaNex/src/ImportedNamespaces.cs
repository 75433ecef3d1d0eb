// Namespaces that given files import (using directives) but from which they use nothing.
// Declaring them makes the directives resolve; they hold no types.
namespace BralaNex.Main { }
namespace BralaNex.myModbus { }
namespace BralaNex.HelperFunction { }
namespace BralaNex.Subroutine { }
namespace BralaNex.Download { }
namespace BralaNex.Editor { }
namespace BralaNex.BacnetIO { }
namespace BralaNex.DownloadAddress { }
namespace BralaNex.Listen.BACnet { }
