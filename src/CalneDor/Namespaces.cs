// The program's own namespaces that its files name in using lines only.
namespace SYVERIO.Base { }
namespace SYVERIO.CalneDor.Classes { }
namespace SYVERIO.CalneDor.DataObject { }
namespace SYVERIO.CalneDor.Utils { }
namespace CalneDor.Definition { }
namespace CalneDor.Util { }
namespace CalneDor.Lib { }
namespace CalneDor.Properties { }
namespace CalneDor.Xml { }
