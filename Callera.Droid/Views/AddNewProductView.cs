/*
 * Lets the user attach a product photo from the camera or the gallery, and hands the other
 * add-product actions to AddNewProductViewModel. OnCreate sets the shared picture directory in
 * Photo._dir before either picture path can run. Both paths end in OnActivityResult, which settles
 * on a file in Photo._originalphoto, scales it to the image view and shows it. For a logged-in
 * user the scaled bitmap is also written as a JPEG, read back and stored on the view model as a
 * Base64 string. A failed decode sets Filestream to null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

using Java.IO;

using Callera.Core;
using Callera.Core.ViewModels;

using ZXing.Mobile;

using File = Java.IO.File;
using Android.Graphics.Drawables;

namespace Callera.Droid.Views
{
    /// <summary>
    /// Locked to portrait.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AddNewProductView : MvxActivity
    {
        private ImageView _imageView;
        /// <summary>
        /// Holds the view model's Barcode as last read; it names both the camera file and the
        /// temporary JPEG.
        /// </summary>
        private string barcode;
        /// <summary>
        /// PickImageId and TakePictureId have distinct values so OnActivityResult can tell a
        /// gallery pick from a camera shot.
        /// </summary>
        public static readonly int PickImageId = 1000;
        public static readonly int TakePictureId = 2000;
        private AddNewProductViewModel _vm;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_AddNewProduct);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
            // Cached once; the menu, back and result handlers all use it.
            _vm = (AddNewProductViewModel)this.ViewModel;
                        
            //Create Folder in Pictures; a picture from the gallery is prepared there too
            CreateDirectoryForPictures();
            // Looked up after SetContentView; its size later sets the decode target.
            _imageView = FindViewById<ImageView>(Resource.Id.imageView1);
        }

        //Create the menu in the tool bar
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_AddProductView, menu);
            return true;
        }

        /// <summary>
        /// The item actions live here; OnOptionsItemSelected below claims items without acting on
        /// them.
        /// </summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            
            switch (item.ItemId)
            {
                case Resource.Id.menu_photo_www:
                    _vm.ChooseStore();
                    return true;
                case Resource.Id.menu_camera_www:
                    // Without an app to take pictures the camera item does nothing.
                    if (IsThereAnAppToTakePictures())
                        TakeAPicture(null, null);
                    return true;
                case Resource.Id.menu_gallery_www:
                    ChooseAPicture(null, null);
                    return true;
                case Resource.Id.menu_scanbarcode_www:
                    _vm.ScanBarcode();
                    return true;
                default:
                    return false;                                                        
            }
        }

        public override void OnBackPressed()
        {
            _vm.GoBack();
        }

        private void CreateDirectoryForPictures()
        {
           // Photo._dir is static and is read later by TakeAPicture and OnActivityResult. The
           // folder sits under the public Pictures directory.
           Photo._dir = new File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "toodle");

            if (!Photo._dir.Exists())
            {
                // Mkdirs also creates any missing parent directories.
                Photo._dir.Mkdirs();
            }
        }

        /// <summary>
        /// Checks that some activity can handle the image capture intent before the camera is
        /// started.
        /// </summary>
        private bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            IList<ResolveInfo> availableActivities =
                PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            // A null or empty list means no activity can take the picture.
            return availableActivities != null && availableActivities.Count > 0;
        }

        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            barcode = _vm.Barcode;

            Intent intent = new Intent(MediaStore.ActionImageCapture);
            // The camera file is named from the barcode, so barcode 123 gives toodle_123.jpg, and
            // the same barcode reuses the same name.
            Photo._originalphoto = new File(Photo._dir, String.Format("toodle_{0}.jpg", barcode));
            // ExtraOutput makes the camera write its image to that file. OnActivityResult
            // therefore reads the file rather than data.
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(Photo._originalphoto));
            StartActivityForResult(intent, TakePictureId);
        }

        private void ChooseAPicture(object sender, EventArgs eventArgs)
        {
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            // Shows a chooser titled "Select photo" over every app that can supply an image.
            StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), PickImageId);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, global::Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            string path = null;
            // make it available in the gallery
            if (requestCode == PickImageId && resultCode == Result.Ok && data != null)
            {
                // The gallery result carries the picked image's content URI in data.Data.
                Android.Net.Uri selectedImageUri = data.Data;
                path = GetPathToImage(selectedImageUri);
                // An image the media store does not know gives no path and is not used.
                if (path == null)
                    return;
                Photo._originalphoto = new File(path);
            }else if (requestCode == TakePictureId && resultCode == Result.Ok )
            {
                Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                // The camera result carries no path; the file is the one TakeAPicture stored in
                // Photo._originalphoto.
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(Photo._originalphoto);
                mediaScanIntent.SetData(contentUri);
                SendBroadcast(mediaScanIntent);                
            }
            else
            {
                // Cancelled results and any other request code leave the picture and Filestream
                // unchanged.
                return;
            }

            // The view's current pixel size is passed as the target width and height for
            // LoadAndResizeBitmap.
            int height = _imageView.Height;
            int width = _imageView.Width;

            Photo.bitmap = BitmapHelpers.LoadAndResizeBitmap(Photo._originalphoto.Path, width, height);

            if (Photo.bitmap != null)
            {

                _imageView.SetImageBitmap(Photo.bitmap);
                // Re-read here because the gallery path never ran TakeAPicture.
                barcode = _vm.Barcode;

                if (App.MagentoHelper.IsUserLoggedIn)
                {                    
                    // The temporary path is dir/{barcode}.jpg, so barcode 123 gives 123.jpg next
                    // to toodle_123.jpg.
                    string jpgPath = System.IO.Path.Combine(Photo._dir.Path, string.Format("{0}.jpg", barcode));
                    Photo._compressedbitmap = new System.IO.FileStream(jpgPath, FileMode.Create, FileAccess.Write, FileShare.Write);

                    // Quality 25 on the 0 to 100 JPEG scale trades detail for a smaller Base64
                    // payload.
                    Photo.bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 25, Photo._compressedbitmap);
                    // Closed before ReadAllBytes so every written byte is in the file.
                    Photo._compressedbitmap.Close();

                    byte[] byteData = System.IO.File.ReadAllBytes(jpgPath);
                    // Base64 grows the data by a third, so 30,000 bytes become 40,000 characters.
                    _vm.Filestream = Convert.ToBase64String(byteData);

                    Photo._compressedbitmap.Dispose();
                    // The temporary file is deleted, and only the Base64 copy on the view model
                    // remains.
                    System.IO.File.Delete(jpgPath);
                }
                Photo.bitmap.Dispose();
               
            }
            else
                _vm.Filestream = null;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returns true for every item without acting; the actions run in OnMenuItemSelected.
            return true;
        }

        private string GetPathToImage(Android.Net.Uri uri)
        {
            string path = null;
            string id = "";
            
            // The first query reads column 0 of the picked URI's row as a document id.
            using (var cursor = ApplicationContext.ContentResolver.Query(uri, null, null, null, null))
            {
                cursor.MoveToFirst();
                string document_id = cursor.GetString(0);
                // Keeps the text after the last colon, so "image:42" gives "42". With no colon,
                // LastIndexOf returns -1 and the whole string is kept.
                id = document_id.Substring(document_id.LastIndexOf(":") + 1);
            }

            // Matches the media store row whose _id equals that id, passed as a selection
            // argument.
            string selection = MediaStore.Images.Media.InterfaceConsts.Id + " =? ";
            using (var cursor = ApplicationContext.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, null, selection, new string[] { id }, null))
            {
                // A null or empty cursor leaves the path null, and the caller then ignores the pick.
                if (cursor != null && cursor.MoveToFirst())
                {
                    int columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                    // The Data column of that row holds the image's file path.
                    path = cursor.GetString(columnIndex);
                }
            }
            return path;
        }

        
	}
}
