/*
 * Read-only view of how the editor was launched: the launch type and the file paths passed in.
 */
using SpriteEditor.Domain.Launch;
using System;
using System.Collections.Generic;

namespace SpriteEditor.Application;

internal class LaunchInfoAppService
{

  //---------------------------------
  // Private members
  //---------------------------------

  private EditorLaunch launch;






  //---------------------------------
  // Public properties
  //---------------------------------

  /// <summary>起動種別</summary>
  public EditorLaunchType Type => launch.Type;

  /// <summary>ファイルパス</summary>
  public IReadOnlyList<FilePath> FilePaths => launch.FilePaths;







  //---------------------------------
  // Constructor/destructor
  //---------------------------------

  public LaunchInfoAppService(EditorLaunch launch) => this.launch = launch;

}
