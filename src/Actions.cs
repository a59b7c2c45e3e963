/*
 * Names every editor operation that can have a handler tied to it, grouped under headings for
 * file, edit, help, GUI-only editing, palette colors and cursor, layers, animation settings,
 * frames, sprite placement and the canvas viewer window. No member has an explicit value, so each
 * is numbered by declaration order starting from zero.
 */
namespace SpriteEditor
{
    // 処理を紐付けている操作
    enum Actions
    {
        /// <summary>
        /// As the first member, none has the value zero, so it is what default(Actions) and an
        /// unassigned Actions field hold.
        /// </summary>
        none,

        // ファイル
        new_canvas,
        /// <summary>
        /// Inserting a member anywhere shifts the numeric value of every member after it, so code
        /// that relies on the numbers rather than the names would see different operations.
        /// </summary>
        new_canvas_from_clipboard,
        open_canvas,
        save_canvas,
        save_as_canvas,
        export_image,
        export_frames,
        quit,

        // 編集
        undo,
        redo,
        cut,
        copy,
        paste,
        paste_new_layer,
        delete,
        canvas_size,
        grid_size,
        disable_marquee,
        select_all_marquee,
        flip_marquee_h,
        flip_marquee_v,
        rotate_marquee_90,
        rotate_marquee_180,
        rotate_marquee_270,
        transform_marquee,
        flip_view_h,
        flip_view_v,

        // ヘルプ
        open_manual,

        // WindowsGUI編集用
        cut_marquee,
        copy_marquee,
        delete_marquee,
        grid_visible,
        grid_snap,
        inverse_marquee,

        // パレットカラー
        shift_color_index,
        duplicate_colors,
        cut_colors,
        copy_colors,
        paste_colors,
        delete_colors,

        // パレットカーソル
        select_color_up,
        select_color_left,
        select_color_down,
        select_color_right,

        // レイヤー
        new_layer,
        new_folder,
        delete_layers,
        merge_down,
        lock_transparent,
        clipping,
        duplicate_layers,
        rename_layer,
        cut_layers,
        copy_layers,
        paste_layers,

        // 設定
        enable_frame_animation,
        enable_sprite_animation,
        disable_animation,

        // フレーム
        new_frame,
        delete_frames,
        frame_animation_first,
        frame_animation_prev,
        frame_animation_play_pause,
        frame_animation_next,
        frame_animation_last,
        animation_speed,
        duplicate_frames,
        duplicate_linked,
        toggle_onionskin_visible,
        rename_frame,
        cut_frames,
        copy_frames,
        paste_frames,

        // モデル簡易配置
        add_sprite,
        delete_sprites,

        // CanvasViewerウィンドウ
        sprite_animation_player,
        duplicate_sprites,
        cut_sprites,
        copy_sprites,
        paste_sprites,
    }
}
