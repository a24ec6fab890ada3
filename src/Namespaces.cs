/*
 * Namespaces that scripts name in using lines; nothing is declared in them.
 */
namespace PaintOff { }
namespace AOT { }
