/*
 * Wraps a synchronous SQLite connection to one database file in the platform data folder. The
 * constructor creates five tables, and the class offers insert, update, delete, count and query
 * helpers. Every async method does its work synchronously and returns a completed task, so
 * awaiting it does not move work off the calling thread. Write helpers catch exceptions and report
 * false. Several methods ignore T and use fixed tables, so any Repository<T> can call them.
 * RestApi creates a new instance per operation, and each instance opens its own connection.
 */
using SQLite;
using SQLitePCL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.IO;
using App2.Models;
using App2.Interfaces;
using Xamarin.Forms;

namespace App2.Services
{
    public class Repository<T> where T : class, new()
    {
        /// <summary>
        /// Opened in the constructor and released only by Dispose.
        /// </summary>
        private SQLiteConnection _conexao;
        public Repository()
        {
            // IData is resolved through DependencyService, so a platform implementation must be
            // registered; otherwise Get returns null and this line throws.
            string dbPath = Path.Combine(DependencyService.Get<IData>().DiretorioBD, "database_tvplay_new.db3");
            _conexao = new SQLiteConnection(dbPath);

            // Each table is created inside its own try, so one failure does not stop the rest.
            // sqlite-net's CreateTable keeps the rows of a table that already exists.
            try{
                _conexao.CreateTable<Category>();
            }
            catch { }
            try{
                _conexao.CreateTable<SubCategory>();
            }
            catch { }
            try{
                _conexao.CreateTable<Video>();
            }
            catch { }
            try{
                _conexao.CreateTable<Favorito>();
            }
            catch { }
            try{
                _conexao.CreateTable<RetVersao>();
            }
            catch { }
        }
        /// <summary>
        /// Inserts the whole list in one InsertAll call, which sqlite-net runs in a transaction. A
        /// duplicate Id therefore rolls back the whole batch and the method returns false.
        /// </summary>
        public async Task<bool> AddCategoriesAsync(List<Category> entity)
        {
            try
            {
                _conexao.InsertAll(entity);
            }
            catch (Exception)
            {
                return await Task.FromResult(false);
            }
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Same batch behaviour as AddCategoriesAsync, applied to Video rows.
        /// </summary>
        public async Task<bool> AddVideosAsync(List<Video> entity)
        {
            try
            {
                _conexao.InsertAll(entity);
            }
            catch (Exception)
            {

                return await Task.FromResult(false);
            }
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Same batch behaviour as AddCategoriesAsync, applied to SubCategory rows.
        /// </summary>
        public async Task<bool> AddSubCategoriesAsync(List<SubCategory> entity)
        {
            try
            {
                _conexao.InsertAll(entity);
            }
            catch (Exception)
            {
                return await Task.FromResult(false);
            }
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Inserts one row of T. A duplicate primary key throws inside Insert, and the method
        /// returns false.
        /// </summary>
        public async Task<bool> AddItemAsync(T entity)
        {
            try
            {
                _conexao.Insert(entity);
            }
            catch (Exception)
            {
                return await Task.FromResult(false);
            }
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Update finds the row by primary key. The method returns false only when the call throws;
        /// an update that matches no row still returns true.
        /// </summary>
        public async Task<bool> UpdateItemAsync(T entity)
        {
            try
            {
                _conexao.Update(entity);
            }
            catch
            {
                return await Task.FromResult(false);
            }

            return await Task.FromResult(true);
        }

        /// <summary>
        /// Delete also finds the row by primary key and returns true even when no row matched.
        /// </summary>
        public async Task<bool> DeleteItemAsync(T entity)
        {
            try
            {
                _conexao.Delete(entity);
            }
            catch
            {
                return await Task.FromResult(false);
            }

            return await Task.FromResult(true);
        }

        /// <summary>
        /// Deletes every row of the named table in one statement. Any double quote inside the name
        /// is doubled, so the name stays one quoted identifier; for example, Video gives DELETE
        /// FROM "Video".
        /// </summary>
        public async Task<bool> DeleteAllItemAsync(string table)
        {
            try
            {
                string txt = String.Format("DELETE FROM \"{0}\"", table.Replace("\"", "\"\""));
                _conexao.Execute(txt);
            }
            catch
            {
                return await Task.FromResult(false);
            }

            return await Task.FromResult(true);
        }
        /// <summary>
        /// Returns the first row of T that matches the filter, or null when none does. sqlite-net
        /// translates the expression into SQL.
        /// </summary>
        public async Task<T> Get(Expression<Func<T, bool>> filter)
        {
            return await Task.FromResult(_conexao.Table<T>().Where(filter).FirstOrDefault());
        }
        /// <summary>
        /// Only the "tv" tab keeps table order; any other tab is sorted by Name. A null tab throws
        /// at tab.Equals.
        /// </summary>
        public async Task<List<Category>> GetCategoryAsync(string tab)
        {
            if(tab.Equals("tv"))
                return await Task.FromResult(_conexao.Table<Category>().Where(m=>m.Tab == tab).ToList());
            else
                return await Task.FromResult(_conexao.Table<Category>().Where(m => m.Tab == tab).OrderBy(m=>m.Name).ToList());
        }
        
        /// <summary>
        /// Returns the matching subcategories sorted by Name.
        /// </summary>
        public async Task<List<SubCategory>> GetSubCategoryAsync(Expression<Func<SubCategory, bool>> filter)
        {
            return await Task.FromResult(_conexao.Table<SubCategory>().Where(filter).OrderBy(m => m.Name).ToList());
        }

        public async Task<List<Video>> GetVideosAsync(Expression<Func<Video, bool>> filter)
        {
            return await Task.FromResult(_conexao.Table<Video>().Where(filter).OrderBy(m => m.Name).ToList());
        }
        /// <summary>
        /// Both filters must hold for a row to be kept, and the rows are then sorted by Name.
        /// </summary>
        public async Task<List<Video>> GetVideosAsync(Expression<Func<Video, bool>> filter, Expression<Func<Video, bool>> filterTab)
        {
            return await Task.FromResult(_conexao.Table<Video>().Where(filter).Where(filterTab).OrderBy(m => m.Name).ToList());
        }
        public async Task<List<Favorito>> GetFavoritosAsync()
        {
            return await Task.FromResult(_conexao.Table<Favorito>().OrderBy(m => m.Name).ToList());
        }
        public async Task<Favorito> GetFavoritosAsync(Expression<Func<Favorito, bool>> filter)
        {
            return await Task.FromResult(_conexao.Table<Favorito>().Where(filter).FirstOrDefault());
        }
        /// <summary>
        /// Counts every row in T's table; the overload below counts only the rows that match its
        /// filter.
        /// </summary>
        public async Task<int> Count()
        {
            return await Task.FromResult(_conexao.Table<T>().Count());
        }
        public async Task<int> Count(Expression<Func<T, bool>> filter)
        {
            return await Task.FromResult(_conexao.Table<T>().Where(filter).Count());
        }
        /// <summary>
        /// Closes the connection; the instance cannot run queries after this.
        /// </summary>
        public void Dispose()
        {
            _conexao.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
